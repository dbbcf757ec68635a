namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The loggers of IdeaDiagnostics under the name some callers use.
    /// </summary>
    public static class LoggerFactory
    {
        public static IIdeaLogger Logger(string loggerName) => IdeaDiagnostics.GetLogger(loggerName);
    }
}
