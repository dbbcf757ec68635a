using System.IO;
using System.Security.Cryptography;

namespace Licensing
{
    /// <summary>
    /// The hash of the licence certificate file whose first bytes the validator keeps as a code when
    /// the check fails (SHA-256).
    /// </summary>
    internal sealed class c19f6877ac461aac46f874630cef5cb83
    {
        internal byte[] ComputeHash(Stream stream) => SHA256.HashData(stream);
    }
}
