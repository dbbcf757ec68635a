using System;

namespace Licensing
{
    /// <summary>
    /// Call proxy: object.GetType.
    /// </summary>
    internal static class InstanceHolder064
    {
        internal static Type cf0c90812bdad721b6a40083ca8b3499d(object value) => value.GetType();
    }
}
