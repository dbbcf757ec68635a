using Pelvilor.CalcController.Common;
using Pelvilor.DataModel.Profiles;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls DataTools.GetDoubleProfile.
    /// </summary>
    internal static class InstanceHolder0492
    {
        internal static ProfileChars Invoke(ProfileChars profile) => DataTools.GetDoubleProfile(profile);
    }
}
