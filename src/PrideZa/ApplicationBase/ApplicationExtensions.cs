using System;
using System.Threading.Tasks;
using System.Windows;

namespace PrideZa.ApplicationBase
{
    /// <summary>
    /// Provides extension methods for the <see cref="Application"/> class.
    /// </summary>
    public static class ApplicationExtensions
    {
        /// <summary>
        /// Adds unhandled exception handlers to the specified application.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="errorHandler">The error handler.</param>
        public static void AddUnhandledExceptionHandlers(this Application application, AppErrorHandler.Interfaces.IErrorHandler errorHandler)
        {
            // The default application-specific handler always returns false without examining the
            // exception, so every error goes through the common error handler path.
            AddUnhandledExceptionHandlers(application, errorHandler, (ex) => Task.FromResult(false));
        }

        /// <summary>
        /// Adds unhandled exception handlers to the specified application.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <param name="appSpecificHandler">The application-specific handler.</param>
        public static void AddUnhandledExceptionHandlers(this Application application, AppErrorHandler.Interfaces.IErrorHandler errorHandler, Func<Exception, Task<bool>> appSpecificHandler)
        {
            // Covers exceptions thrown on the application's UI dispatcher thread. It is bound to
            // this Application instance.
            application.DispatcherUnhandledException += (object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs dispatcherUnhandledExceptionEvent) =>
            {
                UnhandledExceptionHandler.HandleDispatcherUnhandledException(sender, dispatcherUnhandledExceptionEvent, application, errorHandler, appSpecificHandler);
                return;
            };
            // This is a process-wide static event, so calling this method twice registers the
            // handler twice. The subscription is never removed, which keeps the application, the
            // error handler and the app-specific handler reachable for the life of the process.
            AppDomain.CurrentDomain.UnhandledException += (object sender, UnhandledExceptionEventArgs unhandledExceptionEvent) =>
            {
                UnhandledExceptionHandler.HandleAppDomainUnhandledException(sender, unhandledExceptionEvent, application, errorHandler, appSpecificHandler);
                return;
            };
            // Also process-wide. It fires when a faulted task whose exception was never observed
            // is finalized, so timing depends on garbage collection, not on when the failure
            // happened.
            TaskScheduler.UnobservedTaskException += (object? source, UnobservedTaskExceptionEventArgs unobservedTaskExceptionArgs) =>
            {
                UnhandledExceptionHandler.HandlerTaskShedulerUnobservedTaskException(source, unobservedTaskExceptionArgs, application, errorHandler, appSpecificHandler);
                return;
            };
        }
    }
}
