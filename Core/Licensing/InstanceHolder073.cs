namespace Licensing
{
    /// <summary>
    /// Call proxy: string.IsNullOrEmpty.
    /// </summary>
    internal static class InstanceHolder073
    {
        internal static bool cfad98320704b7eec5ca9fff27fd09667(string text) => string.IsNullOrEmpty(text);
    }
}
