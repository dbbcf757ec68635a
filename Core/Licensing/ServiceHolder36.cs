namespace Licensing
{
    /// <summary>
    /// Call proxy: string.Equals.
    /// </summary>
    internal static class ServiceHolder36
    {
        internal static bool cf0c90812bdad721b6a40083ca8b3499d(string text, string value) => string.Equals(text, value);
    }
}
