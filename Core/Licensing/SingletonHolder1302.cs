namespace Licensing
{
    /// <summary>
    /// Call proxy: string.Concat of a string array.
    /// </summary>
    internal static class SingletonHolder1302
    {
        internal static string Invoke(string[] parts) => string.Concat(parts);
    }
}
