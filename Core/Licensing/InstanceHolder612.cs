using System.IO;

namespace Licensing
{
    /// <summary>
    /// Call proxy: Path.GetDirectoryName.
    /// </summary>
    internal static class InstanceHolder612
    {
        internal static string cfad98320704b7eec5ca9fff27fd09667(string path) => Path.GetDirectoryName(path);
    }
}
