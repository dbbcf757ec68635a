namespace SyneLin.LTools
{
    /// <summary>
    /// Result codes as uint. Success is zero and every named failure has the high bit set, so
    /// treating any nonzero result as a failure covers them all; a cast can still produce a code
    /// that is not listed.
    /// </summary>
    internal enum WinVerifyTrustResult : uint
    {
        Success = 0,
        ProviderUnknown = 0x800B0001,
        ActionUnknown = 0x800B0002,
        SubjectFormUnknown = 0x800B0003,
        SubjectNotTrusted = 0x800B0004,
        FileNotSigned = 0x800B0100,
        SubjectExplicitlyDistrusted = 0x800B0111,
        SignatureOrFileCorrupt = 0x80096010,
        SubjectCertExpired = 0x800B0101,
        SubjectCertificateRevoked = 0x800B010C,
        UntrustedRoot = 0x800B0109,
    }
}
