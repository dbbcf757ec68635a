namespace App
{
    sealed partial class LicenseParser
    {
        internal sealed partial class ParserDelegateCache
        {
            // The encoded date formats are not held here, so StringDecryptor decodes none of them.
            internal byte[] GetFirstFormat() => new byte[0];
            internal byte[] GetSecondFormat() => new byte[0];
        }
    }
}
