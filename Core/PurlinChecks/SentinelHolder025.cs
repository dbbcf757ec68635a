using System.Collections.Generic;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads SameSpanFemResultsService.SpanResults.Bays.
    /// </summary>
    internal static class SentinelHolder025
    {
        internal static List<Pelvilor.CalcController.Purlins.SameSpanFemResultsService.BayResult> c4b4a9b57e2cf43911d0d352e2916ab93(Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SpanResults results) => results.Bays;
    }
}
