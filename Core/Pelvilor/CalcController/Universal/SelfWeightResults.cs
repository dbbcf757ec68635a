using Pelvilor.Common.Results;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// With no members resting on it, a member's extremes are rebuilt from its own
    /// self-weight results (CombinationResultsExtremeIndex3D.Init).
    /// </summary>
    internal static class SelfWeightResults
    {
        internal static void UpdateAllResultsByReactionsFromSW(CombinationResultsExtremeIndex3D cres, object data, object mb, CombinationResultsExtremeSectionForces cresSectionForces, object profiles, LoadCaseCombiResults results) => cres.Init(ref cresSectionForces, results.Results);
    }
}
