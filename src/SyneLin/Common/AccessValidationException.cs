/*
 * Exception type with only the parameterless and message constructors, both passing straight to
 * the base class.
 */
using System;

namespace SyneLin.Common
{
    public class AccessValidationException : Exception
    {
        public AccessValidationException() : base() { }
        public AccessValidationException(string message) : base(message) { }
    }
}
