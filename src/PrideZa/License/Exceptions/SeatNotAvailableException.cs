/*
 * Exception that adds nothing beyond a message and an inner exception; callers tell it apart only
 * by its type.
 */
using System;

namespace PrideZa.License.Exceptions
{
    public class SeatNotAvailableException : Exception
    {
        public SeatNotAvailableException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
