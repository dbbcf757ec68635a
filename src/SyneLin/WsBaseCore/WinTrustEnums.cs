/*
 * Enumerations for the Windows WinVerifyTrust API and its WINTRUST_DATA fields, backed by uint to
 * match the native unsigned values.
 */
using System;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// Result of a file signature verification
  /// </summary>
  internal enum WinVerifyTrustResult : uint
  {
    /// <summary>
    /// Zero means the signature verified. The other results are HRESULT codes with the high bit
    /// set, which would not fit a signed int.
    /// </summary>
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
    UntrustedRoot = 0x800B0109
  }

  internal enum WinTrustDataStateAction : uint
  {
    Ignore = 0,
    /// <summary>
    /// A call with Verify keeps state data that a later call with Close must release.
    /// </summary>
    Verify = 1,
    Close = 2,
    AutoCache = 3,
    AutoCacheFlush = 4
  }

  internal enum WinTrustDataUIChoice : uint
  {
    All = 1,
    None = 2,
    NoBad = 3,
    NoGood = 4
  }

  internal enum WinTrustDataRevocationChecks : uint
  {
    None = 0,
    WholeChain = 1
  }

  internal enum WinTrustDataUIContext : uint
  {
    Execute = 0,
    Install = 1
  }

  internal enum WinTrustDataUnionChoice : uint
  {
    File = 1,
    Catalog = 2,
    Blob = 3,
    Signer = 4,
    Certificate = 5
  }

  /// <summary>
  /// As a Flags enum, these provider options combine with bitwise OR, each on its own bit.
  /// </summary>
  [Flags]
  internal enum WinTrustDataProvFlags : uint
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
    DisableMD2andMD4 = 0x2000
  }
}
