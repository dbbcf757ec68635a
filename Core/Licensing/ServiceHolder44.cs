using System;
using System.IO;

namespace Licensing
{
    /// <summary>
    /// Call proxy: UriBuilder.Path.
    /// </summary>
    internal static class ServiceHolder44
    {
        internal static string cf0c90812bdad721b6a40083ca8b3499d(UriBuilder builder) => builder.Path;
    }
}
