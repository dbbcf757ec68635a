namespace Licensing
{
    /// <summary>
    /// Call proxy: string.Length.
    /// </summary>
    internal static class SingletonHolder92
    {
        internal static int Call(string text) => text.Length;
        internal static int Invoke(string text) => text.Length;
    }
}
