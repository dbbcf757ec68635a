using Pelvilor.CalcController.Checks;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads InputParams.CombinationCriticalDownLoad.
    /// </summary>
    internal static class SharedHolder84
    {
        internal static CombinationCritical Get(InputParams inputParams) => inputParams.CombinationCriticalDownLoad;
        internal static CombinationCritical Invoke(InputParams inputParams) => inputParams.CombinationCriticalDownLoad;
    }
}
