using System;

namespace Licensing
{
    /// <summary>
    /// The licence validator's decoder of its hidden strings. The decoding is not held here, so nothing
    /// is decoded: every call gives an empty string.
    /// </summary>
    internal sealed class cf8d66c3fdedaeb7acd346c1dc9c5afda
    {
        internal string c0b87a574f4fc1a974f77413ff40b168b(Func<byte[]> data, int key, char padding) => string.Empty;
    }
}
