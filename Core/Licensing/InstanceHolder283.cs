using System;

namespace Licensing
{
    /// <summary>
    /// Call proxy: a new UriBuilder.
    /// </summary>
    internal static class InstanceHolder283
    {
        internal static UriBuilder cfad98320704b7eec5ca9fff27fd09667(string uri) => new UriBuilder(uri);
    }
}
