namespace Licensing
{
    internal static partial class LicenseChecker
    {
        // The encoded library, type and property names are not held here, so Cipher decodes none
        // of them and the library is not found.
        private static readonly byte[] ClientNameData = new byte[0];
        private static readonly byte[] TypeNameData = new byte[0];
        private static readonly byte[] InstancePropertyData = new byte[0];
        private static readonly byte[] DataPropertyData = new byte[0];
    }
}
