using System.IO;

namespace Licensing
{
    /// <summary>
    /// Call proxy: the StreamWriter constructor taking a path and the append flag.
    /// </summary>
    internal static class SingletonHolder0152
    {
        internal static StreamWriter Invoke(string path, bool append) => new StreamWriter(path, append);
    }
}
