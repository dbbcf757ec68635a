namespace Licensing
{
    /// <summary>
    /// Call proxy: reads Settings.UserProjectsDir.
    /// </summary>
    internal static class SingletonHolder059
    {
        internal static string Invoke(ZalveVan.Properties.Settings settings) => settings.UserProjectsDir;
    }
}
