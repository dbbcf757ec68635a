using System;

namespace PrideZa.Diagnostics
{
    /// <summary>
    /// How a logger, or one message, is written. The flags combine; the plain values are all 0.
    /// </summary>
    [Flags]
    public enum LoggerCreationOptions
    {
        None = 0,
        NotSet = 0,
        Default = 0,
        Normal = 0,

        /// <summary>The log file of the run is appended to, not started anew.</summary>
        AppendToFile = 1,

        /// <summary>The logger writes to a file of its own, named after the logger.</summary>
        CustomFile = 2,

        /// <summary>A message equal to the logger's last one is not written again.</summary>
        NoDuplicates = 4,

        /// <summary>The logger is made anew for each call, not taken from the cache.</summary>
        PerCall = 8,

        /// <summary>The message is written to the log file even before the diagnostics are initialised.</summary>
        SaveToStorage = 16,

        /// <summary>Trace messages are written too.</summary>
        TraceLevelSinkFile = 32,

        /// <summary>The logger's name is prefixed with the root namespace.</summary>
        CreateRootPrefixNamespace = 64,

        /// <summary>Until the diagnostics are initialised (as in tests), the logger writes nothing.</summary>
        PrideZaLogsOrEmptyLoggerForTest = 128,
    }
}
