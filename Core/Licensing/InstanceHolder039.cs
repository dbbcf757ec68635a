using System.IO;

namespace Licensing
{
    /// <summary>
    /// Call proxy: Path.Combine.
    /// </summary>
    internal static class InstanceHolder039
    {
        internal static string cfad98320704b7eec5ca9fff27fd09667(string path1, string path2) => Path.Combine(path1, path2);
    }
}
