using System;

namespace Licensing
{
    /// <summary>
    /// Call proxy: UriBuilder.Fragment.
    /// </summary>
    internal static class ServiceHolder134
    {
        internal static string cf0c90812bdad721b6a40083ca8b3499d(UriBuilder builder) => builder.Fragment;
    }
}
