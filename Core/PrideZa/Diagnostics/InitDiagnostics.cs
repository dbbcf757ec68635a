using System;

namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Sets up the program's logging at its start; disposing the result closes the log files.
    /// </summary>
    public static class InitDiagnostics
    {
        /// <summary>
        /// From here on the messages go to the log file in logDirectory (the default folder when empty),
        /// each logger's from the level that the program's diagnostics settings give it. AppendToFile keeps
        /// what the file held. Messages are written as they come, whichever dispatcher or queue is asked for.
        /// </summary>
        public static IDisposable InitLogger(bool useNonBlockingLoggerDispatcher, bool debugLogMessages, string logDirectory, bool useFastMessageQueue, LoggerCreationOptions creationOptions)
        {
            IdeaDiagnostics.Initialize(logDirectory, debugLogMessages ? LogLevel.Debug : LogLevel.Information, creationOptions, new ZalveVan.Diagnostics.PelvilorDiagnosticsSettings());
            return new Session();
        }

        private sealed class Session : IDisposable
        {
            private bool disposed;

            public void Dispose()
            {
                if (!disposed)
                {
                    disposed = true;
                    IdeaDiagnostics.Shutdown();
                }
            }
        }
    }
}
