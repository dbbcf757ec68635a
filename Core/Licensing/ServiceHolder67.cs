using System;

namespace Licensing
{
    /// <summary>
    /// Call proxy: Uri.UnescapeDataString.
    /// </summary>
    internal static class ServiceHolder67
    {
        internal static string cfad98320704b7eec5ca9fff27fd09667(string text) => Uri.UnescapeDataString(text);
    }
}
