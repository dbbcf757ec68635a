using PrideZa.Diagnostics;

namespace PrideZa.WindowsTools.Serilog
{
    public static class IdeaLogManager
    {
        /// <summary>
        /// The logger named after the type T.
        /// </summary>
        public static IIdeaLogger GetLogger<T>() => IdeaDiagnostics.GetLogger(typeof(T));
    }
}
