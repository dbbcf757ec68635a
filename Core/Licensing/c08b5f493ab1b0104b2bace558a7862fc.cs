using System;

namespace Licensing
{
    /// <summary>
    /// Call proxy: invokes a Func<string>.
    /// </summary>
    internal static class c08b5f493ab1b0104b2bace558a7862fc
    {
        internal static string cf0c90812bdad721b6a40083ca8b3499d(Func<string> function) => function();
    }
}
