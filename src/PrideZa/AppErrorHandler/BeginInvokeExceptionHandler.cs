using PrideZa.Diagnostics;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace PrideZa.AppErrorHandler
{
    /// <summary>
    /// A class to invoke Invoke and BeginInvoke of WPF dispatcher
    /// </summary>
    public static class BeginInvokeExceptionHandler
    {
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("apperr.begininvokeexhandler");

        /// <summary>
        /// Method executing the dispatcher BeginInvoke method with observing and handling of exceptions.
        /// Method should be called inside a GUI thread.
        /// </summary>
        /// <param name="dispatcher">Dispatocher object.</param>
        /// <param name="exceptionContext">Text string passed to handle exceptions, e.g. "Update window header".</param>
        /// <param name="method">Method to invoke.</param>
        /// <param name="dispatcherPriority">Dispatcher priority.</param>
        /// <returns>Returns dispatcher operation.</returns>
        public static DispatcherOperation BeginInvokeWithExceptionLogging(Dispatcher dispatcher, string exceptionContext,
            Action method, DispatcherPriority dispatcherPriority = DispatcherPriority.Normal)
        {
            // The returned operation never faults because the delegate catches and logs every
            // exception itself, so awaiting it only waits for the call to finish. A null
            // dispatcher or method is not checked here and fails when used.
            return dispatcher.BeginInvoke(dispatcherPriority,
                new ThreadStart(() =>
                {
                    // Exceptions are swallowed after logging so that one failing queued call
                    // cannot reach the dispatcher's unhandled exception path.
                    try
                    {
                        // Debug entries before and after the call show in the log whether the
                        // method started and whether it returned.
                        BeginInvokeExceptionHandler.ideaLogger.LogDebug(exceptionContext + ": Calling method " + method.Method.Name + "...");
                        method();
                        BeginInvokeExceptionHandler.ideaLogger.LogDebug(exceptionContext + ": Returned from method " + method.Method.Name + ".");
                    }
                    catch (Exception ex)
                    {
                        BeginInvokeExceptionHandler.ideaLogger.LogError(exceptionContext + ": method " + method.Method.Name + " failed", ex);
                    }
                }));
        }

        /// <summary>
        /// Method executing the basic method with observing and handling of exceptions.
        /// </summary>
        /// <param name="dispatcher">Dispatocher object.</param>
        /// <param name="exceptionContext">Text string passed to handle exceptions, e.g. "Update window header".</param>
        /// <param name="methodAsync">Async method to invoke.</param>
        /// <param name="dispatcherPriority">Dispatcher priority.</param>
        /// <returns>Async task.</returns>
        public static async Task InvokeWithExceptionLoggingAsync(Dispatcher dispatcher, string exceptionContext, Func<Task> methodAsync,
            DispatcherPriority dispatcherPriority = DispatcherPriority.Normal)
        {
            Ensure.ArgumentNotNull(dispatcher, nameof(dispatcher));
            Ensure.ArgumentNotNull(methodAsync, nameof(methodAsync));
            // This passes a bool rather than the string, so an empty or null context is not
            // rejected the way the name suggests.
            Ensure.ArgumentNotNull(!string.IsNullOrEmpty(exceptionContext), nameof(exceptionContext));

            try
            {
                BeginInvokeExceptionHandler.ideaLogger.LogDebug(exceptionContext + ": Calling method " + methodAsync.Method.Name + "...");
                // Invoke runs the delegate synchronously on the dispatcher thread and returns its
                // Task, and awaiting that Task observes failures that happen after the first await
                // inside the method.
                await dispatcher.Invoke(methodAsync, dispatcherPriority);
                BeginInvokeExceptionHandler.ideaLogger.LogDebug(exceptionContext + ": Returned from method " + methodAsync.Method.Name + ".");
            }
            catch (Exception ex)
            {
                // Failures from both the synchronous part and the awaited task are logged and not
                // rethrown, so callers always see a completed task.
                BeginInvokeExceptionHandler.ideaLogger.LogError(exceptionContext + ": method " + methodAsync.Method.Name + " failed", ex);
            }

            return;
        }
    }
}
