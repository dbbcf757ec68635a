namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The loggers of IdeaDiagnostics under the name some callers use.
    /// </summary>
    public static class LoggerCreator
    {
        public static IIdeaLogger CreateIdeaLogger(string loggerName, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(loggerName, options);
    }
}
