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

        /// <summary>
        /// Call proxy: Build.
        /// </summary>
        public static string cf0c90812bdad721b6a40083ca8b3499d(Exception exception) => Build(exception);
    }
}
