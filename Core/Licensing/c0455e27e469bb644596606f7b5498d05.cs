namespace Licensing
{
    /// <summary>
    /// Call proxy: string.ToUpperInvariant.
    /// </summary>
    internal static class c0455e27e469bb644596606f7b5498d05
    {
        internal static string cf0c90812bdad721b6a40083ca8b3499d(string text) => text.ToUpperInvariant();
    }
}
