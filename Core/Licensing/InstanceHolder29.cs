using System;

namespace Licensing
{
    /// <summary>
    /// Call proxy: a new InvalidOperationException.
    /// </summary>
    internal static class InstanceHolder29
    {
        internal static Exception cfad98320704b7eec5ca9fff27fd09667(string message) => new InvalidOperationException(message);
    }
}
