namespace Licensing
{
    /// <summary>
    /// The licence key and password read from the stored licence record.
    /// </summary>
    internal sealed class LicenseDocument
    {
        internal string LicenseKey { get; set; }

        internal string Password { get; set; }
    }
}
