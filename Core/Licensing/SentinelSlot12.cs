namespace Licensing
{
    /// <summary>
    /// Call proxy: PathHelper.GetLocalAppDataFolderDir, the folder the testing config is read from.
    /// </summary>
    internal static class SentinelSlot12
    {
        internal static string Call() => Pelvilor.Common.PathHelper.GetLocalAppDataFolderDir();
    }
}
