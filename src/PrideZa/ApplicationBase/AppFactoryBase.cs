using System;

namespace PrideZa.ApplicationBase
{
    /// <summary>
    /// Represents a base class for application factories.
    /// </summary>
    /// <typeparam name="T">The type of the application.</typeparam>
    public abstract class AppFactoryBase<T> : IAppFactory where T : System.Windows.Application, IAsyncApplication
    {
        /// <summary>
        /// Gets or initializes the service provider.
        /// </summary>
        public IServiceProvider ServiceProvider { get; init; }
        /// <summary>
        /// Full name of the application type T. It identifies which application this factory
        /// builds.
        /// </summary>
        public string AppType => typeof(T).FullName;

        /// <summary>
        /// The provider is stored as given, with no null check. Derived factories resolve the
        /// application's dependencies from it in CreateApp.
        /// </summary>
        protected AppFactoryBase(IServiceProvider serviceProvider){
            ServiceProvider = serviceProvider;
        }

        /// <summary>
        /// Creates an instance of the application.
        /// </summary>
        /// <returns>The created application instance.</returns>
        public abstract System.Windows.Application CreateApp();
    }
}
