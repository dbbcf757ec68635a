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
    }
}
