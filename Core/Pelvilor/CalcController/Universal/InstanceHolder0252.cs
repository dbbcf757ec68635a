namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: sets UniversalModuleController.GroupOfProfilesDepth.Min.
    /// </summary>
    internal static class InstanceHolder0252
    {
        internal static void Invoke(UniversalModuleController.GroupOfProfilesDepth group, double value) => group.Min = value;
    }
}
