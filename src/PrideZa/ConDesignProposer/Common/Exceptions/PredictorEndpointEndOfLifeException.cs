/*
 * Declares an exception type with no state of its own; each constructor passes its message and
 * inner exception straight to Exception.
 */
using System;

namespace PrideZa.ConDesignProposer.Common.Exceptions
{
    [Serializable]
    public class PredictorEndpointEndOfLifeException : Exception
    {
        public PredictorEndpointEndOfLifeException() { }
        public PredictorEndpointEndOfLifeException(string message) : base(message) { }
        /// <summary>
        /// The causing exception stays reachable through InnerException.
        /// </summary>
        public PredictorEndpointEndOfLifeException(string message, Exception innerException) : base(message, innerException) { }
    }
}
