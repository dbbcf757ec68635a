namespace Licensing
{
    /// <summary>
    /// Call proxy: sets Settings.PhoneNumber.
    /// </summary>
    internal static class SingletonHolder014
    {
        internal static void Invoke(ZalveVan.Properties.Settings settings, string value) => settings.PhoneNumber = value;
    }
}
