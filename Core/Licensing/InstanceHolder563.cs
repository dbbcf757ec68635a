using System.Security.Cryptography.X509Certificates;

namespace Licensing
{
    /// <summary>
    /// Call proxy: a new X509Certificate2.
    /// </summary>
    internal static class InstanceHolder563
    {
        internal static X509Certificate2 cfad98320704b7eec5ca9fff27fd09667(X509Certificate certificate) => new X509Certificate2(certificate);
    }
}
