/*
 * Exception that only passes its message on to Exception.
 */
using System;

namespace PrideZa.License.Tools
{
    public class ApplicationNotAuthorizedException : Exception
    {
        public ApplicationNotAuthorizedException(string message) : base(message)
        {
        }
    }
}
