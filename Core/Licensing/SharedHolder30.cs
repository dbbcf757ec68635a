using System;

namespace Licensing
{
    /// <summary>
    /// Call proxy: string.Equals with a comparison.
    /// </summary>
    internal static class SharedHolder30
    {
        internal static bool cf0c90812bdad721b6a40083ca8b3499d(string text, string value, StringComparison comparison) => text.Equals(value, comparison);
    }
}
