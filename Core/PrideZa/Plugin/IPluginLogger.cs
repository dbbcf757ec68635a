namespace PrideZa.Plugin
{
    /// <summary>
    /// The logging a plug-in's service does: the program's loggers (IIdeaLogger) are such loggers.
    /// Messages are templates: each {Name} placeholder takes the next property value.
    /// </summary>
    public interface IPluginLogger
    {
        void LogDebug(string message, params object[] propertyValues);

        /// <summary>
        /// An Exception given as the last value, with no placeholder left for it, is logged as the exception.
        /// </summary>
        void LogWarning(string message, params object[] propertyValues);
    }
}
