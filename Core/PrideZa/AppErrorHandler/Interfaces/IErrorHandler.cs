using System;
using System.Threading.Tasks;
using PrideZa.Diagnostics;

namespace PrideZa.AppErrorHandler.Interfaces
{
    /// <summary>
    /// Logs a failure and shows it to the user, by the severity of the method called.
    /// </summary>
    public interface IErrorHandler
    {
        void HandleError(IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null);

        void HandleCritical(IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null);

        void HandleWarningWithCallback(Action callback, IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null);

        void HandleErrorWithCallback(Action callback, IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null);

        void HandleCriticalWithCallback(Action callback, IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null);

        Task HandleWarningAsync(IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null);

        Task HandleErrorAsync(IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null);

        Task HandleCriticalAsync(IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null);
    }
}
