using Pelvilor.DataModel.Universal;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: calls StiffeningMemberController.GetNed.
    /// </summary>
    internal static class CacheSlot101
    {
        internal static double Invoke(StiffeningMemberData data) => StiffeningMemberController.GetNed(data);
    }
}
