using Pelvilor.CalcController.Checks;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads InputParams.Qdd, the governing design load of the input.
    /// </summary>
    internal static class InstanceHolder104
    {
        internal static double Get(InputParams inputParams) => inputParams.Qdd;
    }
}
