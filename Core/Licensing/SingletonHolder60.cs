namespace Licensing
{
    /// <summary>
    /// Call proxy: reads SharedSettings.UICulture.
    /// </summary>
    internal static class SingletonHolder60
    {
        internal static string Invoke(Pelvilor.Common.Properties.SharedSettings settings) => settings.UICulture;
    }
}
