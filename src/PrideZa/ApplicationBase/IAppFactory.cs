namespace PrideZa.ApplicationBase
{
    /// <summary>
    /// Represents an interface for creating application instances.
    /// </summary>
    public partial interface IAppFactory
    {
        /// <summary>
        /// The full type name of the application the factory creates, used to tell factories apart.
        /// </summary>
        public string AppType { get; }
        /// <summary>
        /// Creates an instance of the application.
        /// </summary>
        /// <returns>An instance of the application.</returns>
        System.Windows.Application CreateApp();
    }
}
