namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Creates the loggers of IdeaDiagnostics.
    /// </summary>
    public class IdeaLogFactory
    {
        public static IdeaLogFactory Default { get; } = new IdeaLogFactory();

        public IIdeaLogger CreateLogger(string loggerName, LoggerCreationOptions creationOptions = LoggerCreationOptions.None)
        {
            return IdeaDiagnostics.GetLogger(loggerName, creationOptions);
        }
    }
}
