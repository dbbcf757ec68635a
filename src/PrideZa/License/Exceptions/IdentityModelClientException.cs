/*
 * Exception that records request context in its Data dictionary under resource-string keys: a
 * context message, the request method, the address, the correlation id and the response error. An
 * empty method or correlation id is replaced by the same placeholder string, and an empty address
 * by another.
 */
using System;
using Licensing;

namespace PrideZa.License.Exceptions
{
    public class IdentityModelClientException : Exception
    {
        public IdentityModelClientException(string message, string contextMessage, string requestMethod, string requestAddress, string requestCorrelationId, string responseError, Exception innerException) : base(message, innerException)
        {
            Data.Add(
                ResourceStrings.GetString(0x122B),
                contextMessage
            );
            Data.Add(
                ResourceStrings.GetString(0x123A),
                !string.IsNullOrEmpty(requestMethod) ? requestMethod : ResourceStrings.GetString(0x125D)
            );
            Data.Add(
                ResourceStrings.GetString(0x126C),
                string.IsNullOrEmpty(requestAddress) ? ResourceStrings.GetString(0x1289) : requestAddress
            );
            Data.Add(
                ResourceStrings.GetString(0x1298),
                string.IsNullOrEmpty(requestCorrelationId) ? ResourceStrings.GetString(0x125D) : requestCorrelationId
            );
            // The response error is stored as given, so a null value is kept as null. The context
            // message at the first entry is handled the same way.
            Data.Add(ResourceStrings.GetString(0x12B3), responseError);
        }
    }
}
