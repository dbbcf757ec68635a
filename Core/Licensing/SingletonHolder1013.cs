namespace Licensing
{
    /// <summary>
    /// Call proxy: string equality (the == operator).
    /// </summary>
    internal static class SingletonHolder1013
    {
        internal static bool Call(string a, string b) => a == b;
        internal static bool Invoke(string a, string b) => a == b;
    }
}
