/*
 * Runs a callback on the WPF application's dispatcher with exception logging when an application
 * object exists, otherwise directly on the calling thread.
 */
using PrideZa.Diagnostics;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace PrideZa.AppErrorHandler
{
    /// <summary>
    /// Invoke an action on an application root's dispatcher instance
    /// </summary>
    public class GuiActionInvoker : IActionInvoker
    {
        /// <inheritdoc />
        public async Task InvokeAction(string exceptionContext, Action callBackAction)
        {
            if (Application.Current != null)
            {
                // Awaiting the dispatcher operation finishes after the callback runs; any callback
                // exception is logged inside the handler and not rethrown.
                await BeginInvokeExceptionHandler.BeginInvokeWithExceptionLogging(Application.Current.Dispatcher, exceptionContext, () => { callBackAction.Invoke(); }, DispatcherPriority.Normal);
            }
            else
            {
                // Without an application dispatcher, exceptions from the callback propagate to the
                // caller.
                callBackAction.Invoke();
            }
        }
    }
}
