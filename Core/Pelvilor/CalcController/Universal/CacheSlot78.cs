namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: sets UniversalModuleController.GroupOfProfilesDepth.Max.
    /// </summary>
    internal static class CacheSlot78
    {
        internal static void Invoke(UniversalModuleController.GroupOfProfilesDepth group, double value) => group.Max = value;
    }
}
