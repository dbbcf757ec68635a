using System;
using System.Collections.Generic;

namespace Licensing
{
    internal static class ErrorMessageBuilder
    {
        /// <summary>
        /// The messages of the exception and its inner ones, joined.
        /// </summary>
        public static string Build(Exception exception)
        {
            var messages = new List<string>();
            for (Exception e = exception; e != null; e = e.InnerException)
                messages.Add(e.Message);
            return string.Join(" ", messages);
        }
    }
}
