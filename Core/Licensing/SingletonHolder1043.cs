namespace Licensing
{
    /// <summary>
    /// Call proxy: sets Settings.Company.
    /// </summary>
    internal static class SingletonHolder1043
    {
        internal static void Invoke(ZalveVan.Properties.Settings settings, string value) => settings.Company = value;
    }
}
