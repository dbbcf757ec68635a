using System.Security.Cryptography.X509Certificates;

namespace Licensing
{
    /// <summary>
    /// Call proxy: X509Certificate.GetCertHashString (the thumbprint).
    /// </summary>
    internal static class InstanceHolder126
    {
        internal static string cf0c90812bdad721b6a40083ca8b3499d(X509Certificate certificate) => certificate.GetCertHashString();
    }
}
