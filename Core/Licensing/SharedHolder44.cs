namespace Licensing
{
    /// <summary>
    /// Call proxy: sets Settings.Email.
    /// </summary>
    internal static class SharedHolder44
    {
        internal static void Invoke(ZalveVan.Properties.Settings settings, string value) => settings.Email = value;
    }
}
