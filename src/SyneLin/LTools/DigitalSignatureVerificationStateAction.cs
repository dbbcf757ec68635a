/*
 * Verification state actions as uint values; Ignore is zero, so it is the default value.
 */
namespace SyneLin.LTools
{
    internal enum DigitalSignatureVerificationStateAction : uint
    {
        Ignore = 0,
        Verify = 1,
        Close = 2,
        AutoCache = 3,
        AutoCacheFlush = 4,
    }
}
