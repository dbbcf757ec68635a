using System;
using System.Threading.Tasks;

namespace PrideZa.AppErrorHandler
{
    /// <summary>
    /// Runs an action where it may touch the user interface.
    /// </summary>
    public interface IActionInvoker
    {
        Task InvokeAction(string exceptionContext, Action callBackAction);
    }
}
