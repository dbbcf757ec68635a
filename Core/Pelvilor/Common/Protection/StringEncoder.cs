using System;

namespace Pelvilor.Common.Protection
{
    /// <summary>
    /// Turns the shell's encoded byte arrays back into its hidden strings. Decoding is not held
    /// here, so nothing is decoded: every call gives an empty string.
    /// </summary>
    public class StringEncoder
    {
        public string Decrypt(Func<byte[]> input, int key) => string.Empty;
    }
}
