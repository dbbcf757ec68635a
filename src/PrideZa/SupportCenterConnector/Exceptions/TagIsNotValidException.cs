/*
 * Exception signalling an invalid tag, with the usual Exception constructors plus one that also
 * records a parameter name.
 */
using System;

namespace PrideZa.SupportCenterConnector.Exceptions
{
    public class TagIsNotValidException : Exception
    {
        /// <summary>
        /// Set only by the message-and-parameter-name constructor; every other constructor leaves
        /// it null.
        /// </summary>
        private readonly string _paramName;

        public TagIsNotValidException()
        {
        }

        public TagIsNotValidException(string message) : base(message)
        {
        }

        public TagIsNotValidException(string message, string paramName) : base(message)
        {
            _paramName = paramName;
        }

        public TagIsNotValidException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected TagIsNotValidException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
