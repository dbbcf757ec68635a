/*
 * Exception with a fixed resource-string message; the inner exception is optional and defaults to
 * null.
 */
using Licensing;
using System;

namespace PrideZa.License.Exceptions
{
    public class ServiceNotAvailableException : Exception
    {
        public ServiceNotAvailableException(Exception innerException = null) : base(ResourceStrings.GetString(0x12BE), innerException)
        {
        }
    }
}
