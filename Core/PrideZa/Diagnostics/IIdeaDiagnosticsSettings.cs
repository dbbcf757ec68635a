namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The program's diagnostics settings (log levels, log and cache folders), which it implements.
    /// </summary>
    public interface IIdeaDiagnosticsSettings
    {
        /// <summary>
        /// The lowest level that the named logger writes.
        /// </summary>
        LogLevel GetRequiredLogLevelByLoggerName(string name);
    }
}
