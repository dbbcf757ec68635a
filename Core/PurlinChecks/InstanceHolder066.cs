using System.Collections.Generic;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads SameSpanFemResultsService.BayResult.Forces.
    /// </summary>
    internal static class InstanceHolder066
    {
        internal static List<Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult> c4b4a9b57e2cf43911d0d352e2916ab93(Pelvilor.CalcController.Purlins.SameSpanFemResultsService.BayResult bay) => bay.Forces;
    }
}
