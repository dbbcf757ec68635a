/*
 * Defines an exception type with no added data, built through the three standard Exception
 * constructors.
 */
using System;

namespace PrideZa.SharedSettings.Exceptions;

public class MissingKeysException : Exception
{
    public MissingKeysException() { }
    public MissingKeysException( string message ) : base( message ) { }
    public MissingKeysException(string message, Exception inner) : base(message, inner) { }
}
