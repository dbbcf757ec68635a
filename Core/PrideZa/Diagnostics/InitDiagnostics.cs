using System;
using System.Linq;
using System.Reflection;

namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Sets up the program's logging at its start; disposing the result closes the log files.
    /// </summary>
    public static class InitDiagnostics
    {
        /// <summary>
        /// From here on the messages go to the log file in logDirectory (the default folder when empty),
        /// each logger's from the level that the program's diagnostics settings give it; a program
        /// without such settings writes debug messages only when debugLogMessages. AppendToFile keeps
        /// what the file held. Messages are written as they come, whichever dispatcher or queue is asked for.
        /// </summary>
        public static IDisposable InitLogger(bool useNonBlockingLoggerDispatcher, bool debugLogMessages, string logDirectory, bool useFastMessageQueue, LoggerCreationOptions creationOptions)
        {
            IdeaDiagnostics.Initialize(logDirectory, debugLogMessages ? LogLevel.Debug : LogLevel.Information, creationOptions, ProgramSettings());
            return new Session();
        }

        /// <summary>
        /// The program's class that implements IIdeaDiagnosticsSettings (in the program's assembly, else
        /// in the one that holds the diagnostics), made with its parameterless constructor; null when none.
        /// </summary>
        private static IIdeaDiagnosticsSettings ProgramSettings()
        {
            foreach (Assembly assembly in new[] { Assembly.GetEntryAssembly(), typeof(IIdeaDiagnosticsSettings).Assembly }.Where(a => a != null).Distinct())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }

                Type type = types.FirstOrDefault(t => t != null && t.IsClass && !t.IsAbstract && typeof(IIdeaDiagnosticsSettings).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
                if (type != null)
                {
                    return (IIdeaDiagnosticsSettings)Activator.CreateInstance(type);
                }
            }

            return null;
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
