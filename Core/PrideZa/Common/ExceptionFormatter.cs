using System;
using System.Text;

namespace PrideZa.Common
{
    public static class ExceptionFormatter
    {
        /// <summary>
        /// The message of each exception in the chain, then the whole stack trace.
        /// </summary>
        public static string ToMessageAndCompleteStacktrace(Exception exception)
        {
            var text = new StringBuilder();
            for (Exception e = exception; e != null; e = e.InnerException)
                text.AppendLine(e.GetType().Name + ": " + e.Message);
            text.Append(exception?.ToString());
            return text.ToString();
        }
    }
}
