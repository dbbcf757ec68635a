namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: reads UniversalModuleController.GroupOfProfilesDepth.Name (the family limit as text, as 061 parses it).
    /// </summary>
    internal static class CacheSlot71
    {
        internal static string Invoke(UniversalModuleController.GroupOfProfilesDepth group) => group.Name;
    }
}
