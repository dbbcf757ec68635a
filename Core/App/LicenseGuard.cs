namespace App
{
    internal static partial class LicenseGuard
    {
        internal sealed partial class DelegateCache
        {
            // The encoded keys are not held here, so StringDecryptor decodes none of them.
            internal byte[] GetPrimaryKeyBytes() => new byte[0];
            internal byte[] GetSecondaryKeyBytes() => new byte[0];
            internal byte[] GetXmlKeyBytes() => new byte[0];
        }
    }
}
