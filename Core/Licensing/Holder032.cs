namespace Licensing
{
    /// <summary>
    /// Call proxy: string.IsNullOrEmpty.
    /// </summary>
    internal static class Holder032
    {
        internal static bool Invoke(string text) => string.IsNullOrEmpty(text);
    }
}
