using System.IO;

namespace Licensing
{
    /// <summary>
    /// Call proxy: a new FileStream.
    /// </summary>
    internal static class InstanceHolder1184
    {
        internal static FileStream cfad98320704b7eec5ca9fff27fd09667(string path, FileMode mode, FileAccess access, FileShare share) => new FileStream(path, mode, access, share);
    }
}
