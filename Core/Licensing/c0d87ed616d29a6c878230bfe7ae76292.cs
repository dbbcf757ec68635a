using System.Security.Cryptography.X509Certificates;

namespace Licensing
{
    /// <summary>
    /// Call proxy: sets X509ChainPolicy.VerificationFlags.
    /// </summary>
    internal static class c0d87ed616d29a6c878230bfe7ae76292
    {
        internal static void cf0c90812bdad721b6a40083ca8b3499d(X509ChainPolicy policy, X509VerificationFlags flags) => policy.VerificationFlags = flags;
    }
}
