using Pelvilor.DataModel.Profiles;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads PurlinReportBase.ProfileGroupItem.Profile.
    /// </summary>
    internal static class InstanceHolder031
    {
        internal static ProfileChars Invoke(PurlinReportBase.ProfileGroupItem item) => item.Profile;
    }
}
