using System;

namespace Licensing
{
    /// <summary>
    /// Call proxy: BitConverter.ToInt32.
    /// </summary>
    internal static class InstanceHolder1234
    {
        internal static int cfad98320704b7eec5ca9fff27fd09667(byte[] value, int startIndex) => BitConverter.ToInt32(value, startIndex);
    }
}
