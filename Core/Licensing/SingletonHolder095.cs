using System;

namespace Licensing
{
    /// <summary>
    /// Call proxy: Guid.NewGuid.
    /// </summary>
    internal static class SingletonHolder095
    {
        internal static Guid Invoke() => Guid.NewGuid();
    }
}
