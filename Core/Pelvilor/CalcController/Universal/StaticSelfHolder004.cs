namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: constructs UniversalModuleController.GroupOfProfilesDepth.
    /// </summary>
    internal static class StaticSelfHolder004
    {
        internal static UniversalModuleController.GroupOfProfilesDepth Create() => new UniversalModuleController.GroupOfProfilesDepth();
    }
}
