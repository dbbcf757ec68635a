namespace Licensing
{
    /// <summary>
    /// Call proxy: reads Settings.ReportCulture.
    /// </summary>
    internal static class SingletonHolder68
    {
        internal static string Invoke(ZalveVan.Properties.Settings settings) => settings.ReportCulture;
    }
}
