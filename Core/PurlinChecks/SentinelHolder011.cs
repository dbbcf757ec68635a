using Pelvilor.CalcController.Checks;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads InputParams.AdditionalDeflectionLoad (the second deflection load).
    /// </summary>
    internal static class SentinelHolder011
    {
        internal static double Invoke(InputParams inputParams) => inputParams.AdditionalDeflectionLoad;
    }
}
