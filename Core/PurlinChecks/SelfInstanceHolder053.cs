using Pelvilor.CalcController.Universal;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads BeamChecks.Status.
    /// </summary>
    internal static class SelfInstanceHolder053
    {
        internal static bool c4b4a9b57e2cf43911d0d352e2916ab93(BeamChecks checks) => checks.Status;
    }
}
