/*
 * Revocation scope as a uint: 0 checks nothing and 1 checks the whole chain.
 */
namespace SyneLin.LTools
{
    internal enum DigitalSignatureVerificationRevocationChecks : uint
    {
        None = 0,
        WholeChain = 1,
    }
}
