namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Severity of a log message, from the most verbose to none.
    /// </summary>
    public enum LogLevel
    {
        Trace = 0,
        Debug = 1,
        Information = 2,
        Warning = 3,
        Error = 4,
        Critical = 5,
        None = 6,
    }
}
