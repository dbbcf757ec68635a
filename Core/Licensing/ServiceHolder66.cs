using System.Security.Cryptography.X509Certificates;

namespace Licensing
{
    /// <summary>
    /// Call proxy: X509Chain.ChainPolicy.
    /// </summary>
    internal static class ServiceHolder66
    {
        internal static X509ChainPolicy cf0c90812bdad721b6a40083ca8b3499d(X509Chain chain) => chain.ChainPolicy;
    }
}
