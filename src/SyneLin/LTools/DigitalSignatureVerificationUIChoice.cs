/*
 * Display choices numbered from 1, so the default value 0 matches no member.
 */
namespace SyneLin.LTools
{
    internal enum DigitalSignatureVerificationUIChoice : uint
    {
        All = 1,
        None = 2,
        NoBad = 3,
        NoGood = 4,
    }
}
