namespace Licensing
{
    /// <summary>
    /// Call proxy: the string indexer, the char at an index.
    /// </summary>
    internal static class SharedHolder18
    {
        internal static char Invoke(string text, int index) => text[index];
    }
}
