namespace Licensing
{
    /// <summary>
    /// Call proxy: string.Replace.
    /// </summary>
    internal static class InstanceHolder119
    {
        internal static string cf0c90812bdad721b6a40083ca8b3499d(string text, char oldChar, char newChar) => text.Replace(oldChar, newChar);
    }
}
