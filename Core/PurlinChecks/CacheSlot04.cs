using Pelvilor.CalcController.Checks;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads InputParams.Qud (the governing ULS uplift).
    /// </summary>
    internal static class CacheSlot04
    {
        internal static double Invoke(InputParams inputParams) => inputParams.Qud;
    }
}
