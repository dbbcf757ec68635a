using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Hands out the loggers and writes their messages: to the run's log file once InitDiagnostics has
    /// set it up, to System.Diagnostics.Trace before that.
    /// </summary>
    public static class IdeaDiagnostics
    {
        private static readonly object sync = new object();
        private static readonly ConcurrentDictionary<string, IdeaLogger> loggers = new ConcurrentDictionary<string, IdeaLogger>();
        private static readonly Dictionary<string, StreamWriter> writers = new Dictionary<string, StreamWriter>(StringComparer.OrdinalIgnoreCase);

        private static bool initialized;
        private static LogLevel minimumLevel = LogLevel.Debug;
        private static IIdeaDiagnosticsSettings settings;
        private static bool appendToFile;
        private static string logDirectory;

        private static string LogDirectory => logDirectory ?? DefaultLogDirectory();

        /// <summary>
        /// The run's log file, named after the program.
        /// </summary>
        public static string LogFilePath => Path.Combine(LogDirectory, ProgramName() + ".log");

        public static IIdeaLogger GetLogger(string loggerName, LoggerCreationOptions options = LoggerCreationOptions.None)
        {
            loggerName ??= string.Empty;
            if ((options & LoggerCreationOptions.CreateRootPrefixNamespace) != 0)
            {
                loggerName = nameof(PrideZa).ToLowerInvariant() + "." + loggerName;
            }

            if ((options & LoggerCreationOptions.PerCall) != 0)
            {
                return new IdeaLogger(loggerName, options);
            }

            return loggers.GetOrAdd(loggerName + "|" + (int)options, _ => new IdeaLogger(loggerName, options));
        }

        public static IIdeaLogger GetLogger(Type type, LoggerCreationOptions options = LoggerCreationOptions.None)
        {
            return GetLogger(type?.FullName, options);
        }

        public static IIdeaLogger GetLogger(MethodBase method, LoggerCreationOptions options = LoggerCreationOptions.None)
        {
            return GetLogger(method?.DeclaringType?.FullName ?? method?.Name, options);
        }

        /// <summary>
        /// Records a tag that describes the whole run (user, licence) in the log.
        /// </summary>
        public static void SetGlobalScopeTag(string name, string value)
        {
            GetLogger(typeof(IdeaDiagnostics)).LogInformation("Global scope tag {Name} = {Value}", name, value);
        }

        /// <summary>
        /// True when the program that runs is a beta build: its informational version names it so.
        /// </summary>
        public static bool RunningInBetaEnvironment()
        {
            string version = Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
            return version != null && version.IndexOf("beta", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        internal static bool IsEnabled(IdeaLogger logger, LogLevel level, LoggerCreationOptions options = LoggerCreationOptions.None)
        {
            options |= logger.Options;
            if (!initialized && (options & LoggerCreationOptions.PrideZaLogsOrEmptyLoggerForTest) != 0)
            {
                return false;
            }

            if (level == LogLevel.Trace && (options & LoggerCreationOptions.TraceLevelSinkFile) != 0)
            {
                return true;
            }

            return level >= (settings?.GetRequiredLogLevelByLoggerName(logger.LoggerName) ?? minimumLevel) && level != LogLevel.None;
        }

        internal static void Write(IdeaLogger logger, LogLevel level, string text, LoggerCreationOptions options)
        {
            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}", DateTime.Now, level, logger.LoggerName, text);
            lock (sync)
            {
                if (!initialized && (options & LoggerCreationOptions.SaveToStorage) == 0)
                {
                    System.Diagnostics.Trace.WriteLine(line);
                    return;
                }

                string path = (options & LoggerCreationOptions.CustomFile) != 0
                    ? Path.Combine(LogDirectory, string.Join("_", logger.LoggerName.Split(Path.GetInvalidFileNameChars())) + ".log")
                    : LogFilePath;
                if (!writers.TryGetValue(path, out StreamWriter writer))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    writer = new StreamWriter(new FileStream(path, appendToFile ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
                    writers[path] = writer;
                }

                writer.WriteLine(line);
            }
        }

        /// <summary>
        /// Sends the messages to the log files in the folder given (the default one when empty), each
        /// logger's from the level the program's settings give it (from level when there are none).
        /// </summary>
        internal static void Initialize(string directory, LogLevel level, LoggerCreationOptions options, IIdeaDiagnosticsSettings programSettings)
        {
            lock (sync)
            {
                CloseWriters();
                logDirectory = string.IsNullOrEmpty(directory) ? null : directory;
                minimumLevel = level;
                settings = programSettings;
                appendToFile = (options & LoggerCreationOptions.AppendToFile) != 0;
                initialized = true;
            }
        }

        /// <summary>
        /// Closes the log files; messages go to Trace again.
        /// </summary>
        internal static void Shutdown()
        {
            lock (sync)
            {
                CloseWriters();
                initialized = false;
                minimumLevel = LogLevel.Debug;
                settings = null;
                logDirectory = null;
            }
        }

        private static void CloseWriters()
        {
            foreach (StreamWriter writer in writers.Values)
            {
                writer.Dispose();
            }

            writers.Clear();
        }

        private static string ProgramName()
        {
            return Assembly.GetEntryAssembly()?.GetName().Name ?? nameof(PrideZa);
        }

        private static string DefaultLogDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ProgramName(), "Logs");
        }
    }
}
