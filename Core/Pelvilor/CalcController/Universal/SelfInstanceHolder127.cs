namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: reads UniversalModuleController.GroupOfProfilesDepth.Max.
    /// </summary>
    internal static class SelfInstanceHolder127
    {
        internal static double Invoke(UniversalModuleController.GroupOfProfilesDepth group) => group.Max;
    }
}
