namespace Licensing
{
    /// <summary>
    /// Call proxy: string.Format.
    /// </summary>
    internal static class InstanceHolder772
    {
        internal static string cfad98320704b7eec5ca9fff27fd09667(string format, int value) => string.Format(format, value);
    }
}
