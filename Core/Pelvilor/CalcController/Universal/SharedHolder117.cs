namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: sets UniversalModuleController.GroupOfProfilesDepth.Name.
    /// </summary>
    internal static class SharedHolder117
    {
        internal static void Invoke(UniversalModuleController.GroupOfProfilesDepth group, string value) => group.Name = value;
    }
}
