namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Static access to the loggers of IdeaDiagnostics.
    /// </summary>
    public static class LogFactory
    {
        public static IIdeaLogger GetLogger(string loggerName, LoggerCreationOptions options = LoggerCreationOptions.None)
        {
            return IdeaDiagnostics.GetLogger(loggerName, options);
        }

        public static IIdeaLogger CreateLogger(string loggerName, LoggerCreationOptions options = LoggerCreationOptions.None)
        {
            return IdeaDiagnostics.GetLogger(loggerName, options);
        }
    }
}
