using Pelvilor.CalcController.Checks;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads SameSpanFemResultsService.BayResult.NegativeDeflection.
    /// </summary>
    internal static class InstanceHolder030
    {
        internal static NegativeDeflectionInfo c4b4a9b57e2cf43911d0d352e2916ab93(Pelvilor.CalcController.Purlins.SameSpanFemResultsService.BayResult bay) => bay.NegativeDeflection;
    }
}
