using System;

namespace PrideZa.Diagnostics
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The failure inside aggregate exceptions that hold just one: what the user should be told of.
        /// </summary>
        public static Exception GetNonAggregatedException(this Exception exception)
        {
            while (exception is AggregateException aggregate && aggregate.InnerExceptions.Count == 1)
                exception = aggregate.InnerExceptions[0];
            return exception;
        }

        /// <summary>
        /// The exception's type and message, then those of its inner exceptions, at most depth of them.
        /// </summary>
        public static string GetDescription(this Exception exception, int depth)
        {
            var text = new System.Text.StringBuilder();
            for (int i = 0; exception != null && i < depth; i++, exception = exception.InnerException)
                text.AppendLine(exception.GetType().Name + ": " + exception.Message);
            return text.ToString();
        }
    }
}
