using System.Security.Cryptography.X509Certificates;

namespace Licensing
{
    /// <summary>
    /// Call proxy: X509Certificate.CreateFromCertFile.
    /// </summary>
    internal static class InstanceHolder553
    {
        internal static X509Certificate cfad98320704b7eec5ca9fff27fd09667(string fileName) => X509Certificate.CreateFromCertFile(fileName);
    }
}
