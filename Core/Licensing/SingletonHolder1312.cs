namespace Licensing
{
    /// <summary>
    /// Call proxy: reads Settings.Email.
    /// </summary>
    internal static class SingletonHolder1312
    {
        internal static string Invoke(ZalveVan.Properties.Settings settings) => settings.Email;
    }
}
