using System.Security.Cryptography.X509Certificates;

namespace Licensing
{
    /// <summary>
    /// Call proxy: sets X509ChainPolicy.RevocationMode.
    /// </summary>
    internal static class InstanceHolder143
    {
        internal static void cf0c90812bdad721b6a40083ca8b3499d(X509ChainPolicy policy, X509RevocationMode mode) => policy.RevocationMode = mode;
    }
}
