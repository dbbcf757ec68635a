using System.Collections.Generic;

namespace Licensing
{
    /// <summary>
    /// Call proxy: sets a dictionary entry.
    /// </summary>
    internal static class InstanceHolder692
    {
        internal static void cf0c90812bdad721b6a40083ca8b3499d(IDictionary<int, object> dictionary, int key, int value) => dictionary[key] = value;
    }
}
