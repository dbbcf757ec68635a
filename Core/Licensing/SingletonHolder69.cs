namespace Licensing
{
    /// <summary>
    /// Call proxy: SharedSettings.Default, the settings shared by the Pelvilor programs.
    /// </summary>
    internal static class SingletonHolder69
    {
        internal static Pelvilor.Common.Properties.SharedSettings Call() => Pelvilor.Common.Properties.SharedSettings.Default;
    }
}
