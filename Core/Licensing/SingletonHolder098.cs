using System.IO;

namespace Licensing
{
    /// <summary>
    /// Call proxy: StreamWriter.WriteLine.
    /// </summary>
    internal static class SingletonHolder098
    {
        internal static void Call(StreamWriter writer, string text) => writer.WriteLine(text);
    }
}
