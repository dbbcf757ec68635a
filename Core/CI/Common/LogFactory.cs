using PrideZa.Diagnostics;

namespace CI.Common
{
    /// <summary>
    /// Loggers of the diagnostics (IdeaDiagnostics) for the CI libraries.
    /// </summary>
    public static class LogFactory
    {
        public static IIdeaLogger Create(string loggerName)
        {
            return IdeaDiagnostics.GetLogger(loggerName);
        }
    }
}
