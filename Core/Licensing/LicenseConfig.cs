namespace Licensing
{
    internal partial class LicenseConfig
    {
        // The encoded keys and root name are not held here, so Cipher decodes none of them.
        private static readonly byte[] SecretKeyData = new byte[0];
        private static readonly byte[] LicenseKeyData = new byte[0];
        private static readonly byte[] SettingsRootData = new byte[0];
    }
}
