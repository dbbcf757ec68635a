using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading.Tasks;
using PrideZa.Diagnostics.UserEvents;
using System.Globalization;
using System.Text.RegularExpressions;

namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The logger that IdeaDiagnostics hands out: it renders each message and has IdeaDiagnostics write it.
    /// </summary>
    public class IdeaLogger : IIdeaLogger
    {
        private static readonly Regex Placeholder = new Regex(@"\{([^{}:]+)(?::([^{}]*))?\}");

        private readonly LoggerCreationOptions options;

        private string lastMessage;

        private bool isNull;

        internal IdeaLogger(string loggerName, LoggerCreationOptions options)
        {
            LoggerName = loggerName;
            this.options = options;
        }

        public string LoggerName { get; }

        internal LoggerCreationOptions Options => options;

        public static IIdeaLogger GetLogger(string loggerName, LoggerCreationOptions options = LoggerCreationOptions.None)
        {
            return IdeaDiagnostics.GetLogger(loggerName, options);
        }

        /// <summary>
        /// A logger that writes nothing.
        /// </summary>
        public static IIdeaLogger NullLogger { get; } = new IdeaLogger(string.Empty, LoggerCreationOptions.None) { isNull = true };

        public static IIdeaLogger CreateLogger(string loggerName, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(loggerName, options);

        public static IIdeaLogger CreateIdeaLogger(string loggerName, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(loggerName, options);

        public static IIdeaLogger GetSpecificLogger(string loggerName, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(loggerName, options);

        public static IIdeaLogger CreateForClass<T>()
        {
            return IdeaDiagnostics.GetLogger(typeof(T));
        }

        public bool IsDebugEnabled() => !isNull && IdeaDiagnostics.IsEnabled(this, LogLevel.Debug);

        public void LogTrace(string message, params object[] propertyValues) => Write(LogLevel.Trace, message, null, propertyValues);

        public void LogDebug(string message, params object[] propertyValues) => Write(LogLevel.Debug, message, null, propertyValues);

        public void LogInformation(string message, params object[] propertyValues) => Write(LogLevel.Information, message, null, propertyValues);

        public void LogScreenViewInformation(string screenName) => Write(LogLevel.Information, "Screen view {ScreenName}", null, new object[] { screenName });

        public void LogInformation(string message, Action<IIdeaAttachmentAppender> appendAttachments)
        {
            Write(LogLevel.Information, message, null, null);
            appendAttachments?.Invoke(new AttachmentAppender());
        }

        public void LogInformation(string message, Exception exception, params object[] propertyValues) => Write(LogLevel.Information, message, exception, propertyValues);

        public void LogInfo(string message, params object[] propertyValues) => Write(LogLevel.Information, message, null, propertyValues);

        public void LogWarning(string message, params object[] propertyValues)
        {
            Exception exception = null;
            if (propertyValues != null && propertyValues.Length > 0 && propertyValues[^1] is Exception last && Placeholder.Matches(message ?? string.Empty).Count < propertyValues.Length)
            {
                exception = last;
                propertyValues = propertyValues[..^1];
            }

            Write(LogLevel.Warning, message, exception, propertyValues);
        }

        public void LogFailWarning(string message, Exception exception) => Write(LogLevel.Warning, message, exception, null);

        public void LogError(string message, Exception exception = null, params object[] propertyValues) => Write(LogLevel.Error, message, exception, propertyValues);

        public void LogCritical(string message, Exception exception = null, params object[] propertyValues) => Write(LogLevel.Critical, message, exception, propertyValues);

        public Sentry.SentryId? Log(LogLevel level, string message, Exception exception, object[] propertyValues)
        {
            Write(level, message, exception, propertyValues);
            return level >= LogLevel.Error && exception != null ? Sentry.SentrySdk.CaptureException(exception) : null;
        }

        public Sentry.SentryId? Log(LogLevel level, string message, Exception exception, Action<IIdeaAttachmentAppender> appendAttachments)
        {
            Sentry.SentryId? id = Log(level, message, exception, (object[])null);
            appendAttachments?.Invoke(new AttachmentAppender());
            return id;
        }

        public void Debug(string message, Exception exception = null) => Write(LogLevel.Debug, message, exception, null);

        public void DebugFormat(string format, params object[] args) => Write(LogLevel.Debug, string.Format(CultureInfo.InvariantCulture, format, args), null, null);

        public void Info(string message, LoggerCreationOptions options = LoggerCreationOptions.None) => Write(LogLevel.Information, message, null, null, options);

        public void InfoFormat(string format, params object[] args) => Write(LogLevel.Information, string.Format(CultureInfo.InvariantCulture, format, args), null, null);

        public void Warning(string message, Exception exception = null) => Write(LogLevel.Warning, message, exception, null);

        public void Error(string message, Exception exception = null) => Write(LogLevel.Error, message, exception, null);

        public void ErrorException(string message, Exception exception, LoggerCreationOptions options = LoggerCreationOptions.None) => Write(LogLevel.Error, message, exception, null, options);

        public void LogEventInformation(IIdeaUserEvent userEvent, Action<IIdeaAttachmentAppender> appendAttachments = null, IDictionary<int, string> dInformation = null)
        {
            string details = dInformation == null ? string.Empty : string.Join(", ", dInformation.Select(d => d.Key + "=" + d.Value));
            Write(LogLevel.Information, "User event {Category}/{Action} {Name} {Label} {Value} {Details}", null, new object[] { userEvent.EventCategory, userEvent.EventAction, userEvent.EventName, userEvent.EventLabel, userEvent.EventValue, details });
            appendAttachments?.Invoke(new AttachmentAppender());
        }

        public void WithPerformanceTransaction(string transactionName, Action<IPerformanceTransaction> job)
        {
            Stopwatch watch = Stopwatch.StartNew();
            try
            {
                job(new PerformanceTransaction());
            }
            finally
            {
                Write(LogLevel.Debug, "Transaction {Name} took {Milliseconds} ms", null, new object[] { transactionName, watch.ElapsedMilliseconds });
            }
        }

        public async Task WithPerformanceTransaction(string transactionName, Func<IPerformanceTransaction, Task> job)
        {
            Stopwatch watch = Stopwatch.StartNew();
            try
            {
                await job(new PerformanceTransaction());
            }
            finally
            {
                Write(LogLevel.Debug, "Transaction {Name} took {Milliseconds} ms", null, new object[] { transactionName, watch.ElapsedMilliseconds });
            }
        }

        public Task WithPerformanceTransactionAsync(string transactionName, Func<IPerformanceTransaction, Task> job) => WithPerformanceTransaction(transactionName, job);

        public IDisposable PushProperty(string name, object value) => LogScope.Push(name, value);

        public IDisposable PushOperation(string operationName) => LogScope.Push("Operation", operationName);

        public IDisposable LogModalDialogScreenViewInformation(string screenName)
        {
            Write(LogLevel.Information, "Screen view {ScreenName} shown", null, new object[] { screenName });
            return new ScreenViewScope(this, screenName);
        }

        /// <summary>
        /// Fills the message template's placeholders, in order, with the property values.
        /// </summary>
        internal static string Render(string message, object[] propertyValues)
        {
            message ??= string.Empty;
            if (propertyValues == null || propertyValues.Length == 0)
            {
                return message;
            }

            int index = 0;
            return Placeholder.Replace(message, m =>
            {
                if (index >= propertyValues.Length)
                {
                    return m.Value;
                }

                object value = propertyValues[index++];
                if (m.Groups[2].Success && value is IFormattable formattable)
                {
                    return formattable.ToString(m.Groups[2].Value, CultureInfo.InvariantCulture);
                }

                return Convert.ToString(value, CultureInfo.InvariantCulture);
            });
        }

        private void Write(LogLevel level, string message, Exception exception, object[] propertyValues, LoggerCreationOptions callOptions = LoggerCreationOptions.None)
        {
            LoggerCreationOptions all = options | callOptions;
            if (isNull || !IdeaDiagnostics.IsEnabled(this, level, all))
            {
                return;
            }

            string text = Render(message, propertyValues) + LogScope.Describe();
            if ((all & LoggerCreationOptions.NoDuplicates) != 0)
            {
                if (text == lastMessage)
                {
                    return;
                }

                lastMessage = text;
            }

            if (exception != null)
            {
                text += Environment.NewLine + exception;
            }

            IdeaDiagnostics.Write(this, level, text, all);
        }

        private sealed class AttachmentAppender : IIdeaAttachmentAppender
        {
        }

        private sealed class PerformanceTransaction : IPerformanceTransaction
        {
        }

        private sealed class ScreenViewScope : IDisposable
        {
            private readonly IdeaLogger logger;
            private readonly string screenName;

            public ScreenViewScope(IdeaLogger logger, string screenName)
            {
                this.logger = logger;
                this.screenName = screenName;
            }

            public void Dispose() => logger.Write(LogLevel.Information, "Screen view {ScreenName} closed", null, new object[] { screenName });
        }
    }
}
