namespace Licensing
{
    /// <summary>
    /// Call proxies: sets Settings.Email; Type.FullName.
    /// </summary>
    internal static class SharedHolder44
    {
        internal static void Invoke(ZalveVan.Properties.Settings settings, string value) => settings.Email = value;

        internal static string cf0c90812bdad721b6a40083ca8b3499d(System.Type type) => type.FullName;
    }
}
