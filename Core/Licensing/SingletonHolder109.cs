namespace Licensing
{
    /// <summary>
    /// Call proxy: sets SharedSettings.UICulture.
    /// </summary>
    internal static class SingletonHolder109
    {
        internal static void Invoke(Pelvilor.Common.Properties.SharedSettings settings, string value) => settings.UICulture = value;
    }
}
