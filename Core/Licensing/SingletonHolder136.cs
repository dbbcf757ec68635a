namespace Licensing
{
    /// <summary>
    /// Call proxy: string.Concat of three strings.
    /// </summary>
    internal static class SingletonHolder136
    {
        internal static string Invoke(string a, string b, string c) => string.Concat(a, b, c);
    }
}
