namespace Licensing
{
    /// <summary>
    /// Call proxy: sets Settings.Address2.
    /// </summary>
    internal static class SingletonHolder99
    {
        internal static void Invoke(ZalveVan.Properties.Settings settings, string value) => settings.Address2 = value;
    }
}
