using System.Security.Cryptography.X509Certificates;

namespace Licensing
{
    /// <summary>
    /// Call proxy: sets X509ChainPolicy.RevocationFlag.
    /// </summary>
    internal static class ServiceHolder07
    {
        internal static void cf0c90812bdad721b6a40083ca8b3499d(X509ChainPolicy policy, X509RevocationFlag flag) => policy.RevocationFlag = flag;
    }
}
