namespace Licensing
{
    /// <summary>
    /// Call proxy: PathHelper.CompanyName.
    /// </summary>
    internal static class SingletonHolder073
    {
        internal static string Invoke() => Pelvilor.Common.PathHelper.CompanyName;
    }
}
