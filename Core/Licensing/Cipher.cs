namespace Licensing
{
    /// <summary>
    /// Turns the licensing code's encoded byte tables back into its hidden strings. The tables are
    /// not held here, so nothing is decoded: every call gives an empty string.
    /// </summary>
    internal sealed class Cipher
    {
        internal string Decrypt(byte[] data, int key, char padding) => string.Empty;

        internal string Decode(byte[] data, int key, char padding) => string.Empty;
    }
}
