/*
 * Bit flags stored in one uint and combined with bitwise OR. Each member is a distinct power of
 * two, so masking tests every flag on its own; the value 0x8 is not defined. The revocation
 * options are separate bits, and the type does not stop callers from combining them.
 */
using System;

namespace SyneLin.LTools
{
    [Flags]
    internal enum DigitalSignatureVerificationProvFlags : uint
    {
        UseIe4TrustFlag = 0x1,
        NoIe4ChainFlag = 0x2,
        NoPolicyUsageFlag = 0x4,
        RevocationCheckNone = 0x10,
        RevocationCheckEndCert = 0x20,
        RevocationCheckChain = 0x40,
        RevocationCheckChainExcludeRoot = 0x80,
        SaferFlag = 0x100,
        HashOnlyFlag = 0x200,
        UseDefaultOsverCheck = 0x400,
        LifetimeSigningFlag = 0x800,
        CacheOnlyUrlRetrieval = 0x1000,
        DisableMD2andMD4 = 0x2000,
    }
}
