namespace Licensing
{
    /// <summary>
    /// Call proxy: string.Concat.
    /// </summary>
    internal static class InstanceHolder1263
    {
        internal static string cfad98320704b7eec5ca9fff27fd09667(string text1, string text2) => string.Concat(text1, text2);
    }
}
