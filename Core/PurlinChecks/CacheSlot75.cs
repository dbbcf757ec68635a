using Pelvilor.CalcController.Universal;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads ProfileMemberWeight.SumWeight.
    /// </summary>
    internal static class CacheSlot75
    {
        internal static double c4b4a9b57e2cf43911d0d352e2916ab93(ProfileMemberWeight weight) => weight.SumWeight;
    }
}
