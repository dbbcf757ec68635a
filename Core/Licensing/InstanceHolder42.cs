using System;
using System.Security.Cryptography.X509Certificates;

namespace Licensing
{
    /// <summary>
    /// Call proxy: sets X509ChainPolicy.UrlRetrievalTimeout.
    /// </summary>
    internal static class InstanceHolder42
    {
        internal static void cf0c90812bdad721b6a40083ca8b3499d(X509ChainPolicy policy, TimeSpan timeout) => policy.UrlRetrievalTimeout = timeout;
    }
}
