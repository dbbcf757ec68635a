/*
 * Two uint contexts; Execute is zero, which makes it the default value.
 */
namespace SyneLin.LTools
{
    internal enum DigitalSignatureVerificationUIContext : uint
    {
        Execute = 0,
        Install = 1,
    }
}
