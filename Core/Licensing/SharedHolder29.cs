using System.IO;

namespace Licensing
{
    /// <summary>
    /// Call proxy: the file hash's ComputeHash.
    /// </summary>
    internal static class SharedHolder29
    {
        internal static byte[] cf0c90812bdad721b6a40083ca8b3499d(c19f6877ac461aac46f874630cef5cb83 hash, Stream stream) => hash.ComputeHash(stream);
    }
}
