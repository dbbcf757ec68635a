using System.Collections.Generic;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: reads UniversalModuleController.GroupOfProfilesDepth.ProfileDepths.
    /// </summary>
    internal static class InstanceHolder0353
    {
        internal static IList<string> Invoke(UniversalModuleController.GroupOfProfilesDepth group) => group.ProfileDepths;
    }
}
