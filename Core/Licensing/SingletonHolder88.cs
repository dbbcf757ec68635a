namespace Licensing
{
    /// <summary>
    /// Call proxy: reads Settings.CountryCode.
    /// </summary>
    internal static class SingletonHolder88
    {
        internal static string Invoke(ZalveVan.Properties.Settings settings) => settings.CountryCode;
    }
}
