using PrideZa.Diagnostics;

namespace PrideZa.Common.Tools
{
    public static class LoggerManager
    {
        /// <summary>
        /// A logger that writes debug messages too.
        /// </summary>
        public static IIdeaLogger CreateDebugLogger(string loggerName, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(loggerName, options);
    }
}
