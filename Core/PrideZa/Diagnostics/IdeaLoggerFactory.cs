using System;

namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The logger factory under the name that some callers use: the same loggers as IdeaLogFactory.
    /// </summary>
    public static class IdeaLoggerFactory
    {
        public static IdeaLogFactory Singleton => IdeaLogFactory.Default;

        public static IIdeaLogger Create(string loggerName, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(loggerName, options);

        public static IIdeaLogger Create(Type type) => IdeaDiagnostics.GetLogger(type);

        public static IIdeaLogger CreateLogger(string loggerName, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(loggerName, options);

        public static IIdeaLogger CreateIdeaLogger(string loggerName, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(loggerName, options);

        public static IIdeaLogger GetLogger(string loggerName, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(loggerName, options);
    }
}
