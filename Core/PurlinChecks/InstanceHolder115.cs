using Pelvilor.CalcController.Checks;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads InputParams.Qdd (the governing ULS down load).
    /// </summary>
    internal static class InstanceHolder115
    {
        internal static double Invoke(InputParams inputParams) => inputParams.Qdd;
    }
}
