using System.Security.Cryptography.X509Certificates;

namespace Licensing
{
    /// <summary>
    /// Call proxy: a new X509Chain.
    /// </summary>
    internal static class InstanceHolder100
    {
        internal static X509Chain cfad98320704b7eec5ca9fff27fd09667() => new X509Chain();
    }
}
