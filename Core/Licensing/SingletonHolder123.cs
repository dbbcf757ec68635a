namespace Licensing
{
    /// <summary>
    /// Call proxy: reads Settings.Address2.
    /// </summary>
    internal static class SingletonHolder123
    {
        internal static string Invoke(ZalveVan.Properties.Settings settings) => settings.Address2;
    }
}
