using System.IO;

namespace Licensing
{
    /// <summary>
    /// Call proxy: File.Exists.
    /// </summary>
    internal static class SharedHolder28
    {
        internal static bool Call(string path) => File.Exists(path);
        internal static bool Invoke(string path) => File.Exists(path);
    }
}
