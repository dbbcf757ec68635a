using System.Security.Cryptography.X509Certificates;

namespace Licensing
{
    /// <summary>
    /// Call proxy: X509Chain.Build.
    /// </summary>
    internal static class InstanceHolder013
    {
        internal static bool cf0c90812bdad721b6a40083ca8b3499d(X509Chain chain, X509Certificate2 certificate) => chain.Build(certificate);
    }
}
