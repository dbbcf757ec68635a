/*
 * Kinds of subject to verify, as uint values numbered from 1.
 */
namespace SyneLin.LTools
{
    internal enum DigitalSignatureVerificationChoice : uint
    {
        File = 1,
        Catalog = 2,
        Blob = 3,
        Signer = 4,
        Certificate = 5,
    }
}
