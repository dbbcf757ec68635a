namespace PrideZa.AppErrorHandler
{
    /// <summary>
    /// The look of a message box: its icon and colour.
    /// </summary>
    public enum MessageDesigns
    {
        Information,
        Warning,
        Error
    }
}
