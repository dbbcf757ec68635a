/*
 * Exception signalling an invalid specific tag, built from a message and, optionally, the inner
 * exception that caused it.
 */
using System;

namespace PrideZa.SupportCenterConnector.Exceptions
{
    public class SpecificTagIsNotValidException : Exception
    {
        public SpecificTagIsNotValidException(string message) : base(message)
        {
        }

        public SpecificTagIsNotValidException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
