namespace Licensing
{
    /// <summary>
    /// Call proxy: sets Settings.CountryCode.
    /// </summary>
    internal static class SentinelSlot50
    {
        internal static void Invoke(ZalveVan.Properties.Settings settings, string value) => settings.CountryCode = value;
    }
}
