using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.Diagnostics.UserEvents;

namespace PrideZa.Diagnostics
{
    /// <summary>
    /// A named logger. Messages are templates: each {Name} placeholder takes the next property value.
    /// </summary>
    public interface IIdeaLogger : PrideZa.Plugin.IPluginLogger
    {
        string LoggerName { get; }

        bool IsDebugEnabled();

        void LogTrace(string message, params object[] propertyValues);

        void LogInformation(string message, params object[] propertyValues);

        void LogInformation(string message, Action<IIdeaAttachmentAppender> appendAttachments);

        void LogInformation(string message, Exception exception, params object[] propertyValues);

        void LogInfo(string message, params object[] propertyValues);

        /// <summary>
        /// Records that the user opened the named screen.
        /// </summary>
        void LogScreenViewInformation(string screenName);

        void LogFailWarning(string message, Exception exception);

        void LogError(string message, Exception exception = null, params object[] propertyValues);

        void LogCritical(string message, Exception exception = null, params object[] propertyValues);

        /// <summary>
        /// Logs a failure at the given level; one of Error or above is also reported to Sentry, whose
        /// event id comes back (empty when Sentry is not set up).
        /// </summary>
        Sentry.SentryId? Log(LogLevel level, string message, Exception exception, object[] propertyValues);

        Sentry.SentryId? Log(LogLevel level, string message, Exception exception, Action<IIdeaAttachmentAppender> appendAttachments);

        void Debug(string message, Exception exception = null);

        void DebugFormat(string format, params object[] args);

        void Info(string message, LoggerCreationOptions options = LoggerCreationOptions.None);

        void InfoFormat(string format, params object[] args);

        void Warning(string message, Exception exception = null);

        void Error(string message, Exception exception = null);

        void ErrorException(string message, Exception exception, LoggerCreationOptions options = LoggerCreationOptions.None);

        /// <summary>
        /// Logs a usage event, with its numbered details.
        /// </summary>
        void LogEventInformation(IIdeaUserEvent userEvent, Action<IIdeaAttachmentAppender> appendAttachments = null, IDictionary<int, string> dInformation = null);

        /// <summary>
        /// Runs the job and logs how long it took under the transaction's name.
        /// </summary>
        void WithPerformanceTransaction(string transactionName, Action<IPerformanceTransaction> job);

        Task WithPerformanceTransaction(string transactionName, Func<IPerformanceTransaction, Task> job);

        Task WithPerformanceTransactionAsync(string transactionName, Func<IPerformanceTransaction, Task> job);

        /// <summary>
        /// Adds a property to every message written until the returned scope is disposed.
        /// </summary>
        IDisposable PushProperty(string name, object value);

        /// <summary>
        /// Names the operation that the messages written until the returned scope is disposed belong to.
        /// </summary>
        IDisposable PushOperation(string operationName);

        /// <summary>
        /// Logs that a modal dialog is shown, and when the returned scope is disposed, that it is closed.
        /// </summary>
        IDisposable LogModalDialogScreenViewInformation(string screenName);
    }
}
