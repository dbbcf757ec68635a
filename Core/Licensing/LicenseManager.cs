using System;

namespace Licensing
{
    internal sealed partial class LicenseManager
    {
        /// <summary>
        /// An empty path means the default licence file; released true skips the release on
        /// Dispose.
        /// </summary>
        internal LicenseManager(string licenseFilePath, bool released)
        {
            this.licenseFilePath = licenseFilePath;
            this.released = released;
            licenseFileName = System.IO.Path.GetFileName(licenseFilePath);
            cipher = new Cipher();
            api = new LicenseApi();
            settings = new LicenseSettings();
            featureKeys = (ConfigKey[])Enum.GetValues(typeof(ConfigKey));
            moduleKeys = new ConfigKey[0];
        }

        /// <summary>
        /// After a store the service's status is read again; the status that stands is returned,
        /// and changed tells whether it differs from the one given.
        /// </summary>
        private int EvaluateLicense(bool reread, int status, string licenseKey, out bool changed)
        {
            int current = status;
            if (reread)
            {
                ReadStatus(ref current);
            }
            changed = current != status;
            return current;
        }

        // The encoded names are not held here, so Cipher decodes none of them.
        private static readonly byte[] EncodedBlob01 = new byte[0];
        private static readonly byte[] EncodedBlob02 = new byte[0];
        private static readonly byte[] EncodedBlob03 = new byte[0];
        private static readonly byte[] EncodedBlob04 = new byte[0];
        private static readonly byte[] EncodedBlob05 = new byte[0];
        private static readonly byte[] EncodedBlob06 = new byte[0];
        private static readonly byte[] EncodedBlob07 = new byte[0];
        private static readonly byte[] EncodedBlob08 = new byte[0];
        private static readonly byte[] EncodedBlob09 = new byte[0];
        private static readonly byte[] EncodedBlob12 = new byte[0];
        private static readonly byte[] EncodedBlob13 = new byte[0];
        private static readonly byte[] EncodedBlob16 = new byte[0];
        private static readonly byte[] EncodedBlob17 = new byte[0];
        private static readonly byte[] EncodedBlob18 = new byte[0];
        private static readonly byte[] EncodedBlob19 = new byte[0];
        private static readonly byte[] EncodedBlob20 = new byte[0];
        private static readonly byte[] EncodedBlob21 = new byte[0];
        private static readonly byte[] EncodedBlob22 = new byte[0];
        private static readonly byte[] EncodedBlob23 = new byte[0];
        private static readonly byte[] EncodedBlob24 = new byte[0];
        private static readonly byte[] EncodedBlob25 = new byte[0];
        private static readonly byte[] EncodedBlob26 = new byte[0];
        private static readonly byte[] EncodedBlob27 = new byte[0];
        private static readonly byte[] EncodedBlob28 = new byte[0];
        private static readonly byte[] EncodedBlob29 = new byte[0];
        private static readonly byte[] EncodedBlob30 = new byte[0];
        private static readonly byte[] EncodedBlob31 = new byte[0];
    }
}
