namespace Licensing
{
    /// <summary>
    /// Call proxy: reads Settings.Address1.
    /// </summary>
    internal static class SingletonHolder1052
    {
        internal static string Invoke(ZalveVan.Properties.Settings settings) => settings.Address1;
    }
}
