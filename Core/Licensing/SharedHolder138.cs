using System.IO;

namespace Licensing
{
    /// <summary>
    /// Call proxy: StreamReader.ReadLine.
    /// </summary>
    internal static class SharedHolder138
    {
        internal static string Call(StreamReader reader) => reader.ReadLine();
    }
}
