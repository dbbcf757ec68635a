using System.IO;

namespace Licensing
{
    /// <summary>
    /// Call proxy: Path.GetFullPath.
    /// </summary>
    internal static class ServiceHolder99
    {
        internal static string cfad98320704b7eec5ca9fff27fd09667(string path) => Path.GetFullPath(path);
    }
}
