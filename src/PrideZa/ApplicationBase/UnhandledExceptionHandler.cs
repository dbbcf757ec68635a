/*
 * Funnels three kinds of unhandled exceptions, from the WPF dispatcher, the app domain and the
 * task scheduler, into one handling path. Each entry point first suppresses what it can, then
 * skips everything when IsShuttingDown reports a shutdown. Otherwise the app-specific handler is
 * asked first, and the shared error handler runs only if it returns false. Failures while handling
 * are caught and logged. The entry points are async void, so whoever raises the event does not
 * wait for the handling.
 */
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Diagnostics;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace PrideZa.ApplicationBase
{
	internal static class UnhandledExceptionHandler
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("common.unhandlerexhandler");

		public static async void HandleDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs dispatcherUnhandledExceptionEvent, Application app, IErrorHandler errorHandler, Func<Exception, Task<bool>> appSpecificHandler)
		{
			// Set before the first await, because an async void method returns to the event source
			// at that point and a later assignment would come too late to stop the crash.
			dispatcherUnhandledExceptionEvent.Handled = true;

			if (!IsShuttingDown())
			{
				ideaLogger.LogDebug("Dispatcher unhandled exception {ExceptionType} {ExceptionMessage}", dispatcherUnhandledExceptionEvent.Exception.GetType().Name, dispatcherUnhandledExceptionEvent.Exception.Message);
				await HandleUnhandledException(app, errorHandler, appSpecificHandler, dispatcherUnhandledExceptionEvent.Exception);
			}
			else
			{
				ideaLogger.LogDebug("Skipping handling of the dispatcher unhandled exception that was reported during the application shutdown", dispatcherUnhandledExceptionEvent.Exception);
			}
		}

		public static async void HandleAppDomainUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEvent, Application app, IErrorHandler errorHandler, Func<Exception, Task<bool>> appSpecificHandler)
		{
			using IDisposable pushedProperty = ideaLogger.PushProperty("RuntimeIsTerminating", unhandledExceptionEvent.IsTerminating);
			Exception ex;
			// Anything thrown that is not an Exception is wrapped; a thrown string "boom" becomes
			// an Exception with message "String: boom".
			if (unhandledExceptionEvent.ExceptionObject is Exception)
			{
				ex = unhandledExceptionEvent.ExceptionObject as Exception;
			}
			else	
			{
				ideaLogger.LogDebug("App domain unhandled exception called for type {Type} with value {Value} that is not derived from Exception.", unhandledExceptionEvent.ExceptionObject.GetType().Name, unhandledExceptionEvent.ExceptionObject.ToString());
				ex = new Exception(unhandledExceptionEvent.ExceptionObject.GetType().Name + ": " + unhandledExceptionEvent.ExceptionObject.ToString());
			}

			if (!IsShuttingDown())
			{
				ideaLogger.LogDebug("App domain unhandled exception {ExceptionType} {ExceptionMessage}", ex.GetType().Name, ex.Message);
				await HandleUnhandledException(app, errorHandler, appSpecificHandler, ex);
			}
			else
			{
				ideaLogger.LogDebug("Skipping handling of the app domain unhandled exception that was reported during the application shutdown", ex);
			}
			// Only logged: the handler cannot cancel a terminating runtime.
			if (unhandledExceptionEvent.IsTerminating)
			{
				ideaLogger.LogInformation("The application is going to be terminated by the system because of the app domain unhandled exception {ExceptionType} {ExceptionMessage}", ex.GetType().Name, ex.Message);
			}
		}

		public static async void HandlerTaskShedulerUnobservedTaskException(object source, System.Threading.Tasks.UnobservedTaskExceptionEventArgs unobservedTaskExceptionEvent, Application app, IErrorHandler errorHandler, Func<Exception, Task<bool>> appSpecificHandler)
		{
			// Marks the exception observed before the first await so the task scheduler does not
			// escalate it.
			unobservedTaskExceptionEvent.SetObserved();

			if (!IsShuttingDown())
			{
				// The exception here is an AggregateException, so its type name is logged rather
				// than the inner one's.
				ideaLogger.LogDebug("Unobserved task exception {ExceptionType} {ExceptionMessage}", unobservedTaskExceptionEvent.Exception.GetType().Name, unobservedTaskExceptionEvent.Exception.Message);
				await HandleUnhandledException(app, errorHandler, appSpecificHandler, unobservedTaskExceptionEvent.Exception);
			}
			else
			{
				ideaLogger.LogDebug("Skipping handling of the unobserved task exception that was reported during the application shutdown", unobservedTaskExceptionEvent.Exception);
			}
		}

		private static async Task HandleUnhandledException(Application app, IErrorHandler errorHandler, Func<Exception, Task<bool>> appSpecificHandler, Exception ex)
		{
			try
			{
				// True from the app-specific handler means it dealt with the exception, and the
				// critical error handler is skipped.
				var appSpecificHandlingResult = await appSpecificHandler(ex);
				if (!appSpecificHandlingResult)
				{
					await errorHandler.HandleCriticalAsync(ideaLogger, ex, "Application failed due to an unhandled exception", null);
				}
			}
			catch (Exception unhandledHandlingException)
			{
				// A disposed object during handling is logged at information level only, as the
				// message ties it to a disposed service provider.
				if (unhandledHandlingException is ObjectDisposedException ode)
				{
					ideaLogger.LogInformation("Handling of the unhandled exception failed due to the disposed service provider", unhandledHandlingException);
				}
				else
				{
					ideaLogger.LogCritical("Handling of the unhandled exception failed", unhandledHandlingException);
				}
			}
		}

		/// <summary>
		/// Checks in order and returns at the first sign of shutdown, logging which one matched;
		/// false only when the current application and its dispatcher exist and neither dispatcher
		/// shutdown flag is set.
		/// </summary>
		private static bool IsShuttingDown()
		{
			if (Environment.HasShutdownStarted)
			{
				ideaLogger.LogDebug("The application is shutting down because Environment.HasShutdownStarted is true");
				return true;
			}

			if (AppDomain.CurrentDomain.IsFinalizingForUnload())
			{
				ideaLogger.LogDebug("The application is shutting down because AppDomain.CurrentDomain.IsFinalizingForUnload() returns true");
				return true;
			}

			var currentApp = Application.Current;
			if (currentApp == null)
			{
				ideaLogger.LogDebug("The application is shutting down because Application.Current is null");
				return true;
			}

			var dispatcher = currentApp.Dispatcher;
			if (dispatcher == null)
			{
				ideaLogger.LogDebug("The application is shutting down because Application.Current.Dispatcher is null");
				return true;
			}

			if (dispatcher.HasShutdownStarted)
			{
				ideaLogger.LogDebug("The application is shutting down because Application.Current.Dispatcher.HasShutdownStarted is true");
				return true;
			}

			if (dispatcher.HasShutdownFinished)
			{
				ideaLogger.LogDebug("The application is shutting down because Application.Current.Dispatcher.HasShutdownFinished is true");
				return true;
			}

			ideaLogger.LogDebug("The application is not shutting down");
			return false;
		}
	}
}
