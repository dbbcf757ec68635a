namespace Licensing
{
    /// <summary>
    /// Call proxy: reads Settings.FaxNumber.
    /// </summary>
    internal static class SingletonHolder19
    {
        internal static string Invoke(ZalveVan.Properties.Settings settings) => settings.FaxNumber;
    }
}
