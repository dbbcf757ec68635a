using Pelvilor.CalcController.Checks;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads InputParams.CombinationCriticalUplift.
    /// </summary>
    internal static class InstanceHolder101
    {
        internal static CombinationCritical Get(InputParams inputParams) => inputParams.CombinationCriticalUplift;
        internal static CombinationCritical Invoke(InputParams inputParams) => inputParams.CombinationCriticalUplift;
    }
}
