using Pelvilor.CalcController.Checks;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads InputParams.NormalForce (the design axial force NEd).
    /// </summary>
    internal static class SelfInstanceHolder005
    {
        internal static double Invoke(InputParams inputParams) => inputParams.NormalForce;
    }
}
