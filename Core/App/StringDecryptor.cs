using System;

namespace App
{
    /// <summary>
    /// Turns the encoded byte tables of the licence code back into its hidden strings. The tables
    /// are not held here, so nothing is decoded: every call gives an empty string.
    /// </summary>
    internal sealed class StringDecryptor
    {
        internal string Decrypt(Func<byte[]> data, int key, char padding) => string.Empty;
    }
}
