/*
 * Accumulates unity-check maxima into an AnchorCheckResDataExt and derives a pass or fail status
 * from them. Update raises the tension or shear maximum and, for every type, the overall maximum.
 * SetCheckStatus reads that overall maximum together with the failure flags and warning helpers,
 * so it reflects only the updates made before it is called. A separate helper filters a list of
 * values and returns its maximum.
 */
namespace PrideZa.ConnectionCheck.Common;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes;
using System.Collections.Generic;
using System;
using System.Linq;
using PrideZa.ConnectionBasicTypes.Check.Helpers;
public static class UnityCheckManager
{
    public static void Update(AnchorCheckResDataExt ctx, double newUnityCheckValue, UnityCheckType unityCheckType = UnityCheckType.Total)
    {
        switch (unityCheckType)
        {
            case UnityCheckType.Tension:
                // Example: with a tension maximum of 0.6, a new value of 0.8 raises it to 0.8, and
                // MaxUnityCheck becomes at least 0.8.
                ctx.UnityCheckTensionMax = Math.Max(ctx.UnityCheckTensionMax, newUnityCheckValue);
                break;
            case UnityCheckType.Shear:
                ctx.UnityCheckShearMax = Math.Max(ctx.UnityCheckShearMax, newUnityCheckValue);
                break;
            // Total changes only the overall maximum below.
            case UnityCheckType.Total:
                break;
        }
        ctx.MaxUnityCheck = Math.Max(ctx.MaxUnityCheck, newUnityCheckValue);
    }
    public static void SetCheckStatus(AnchorCheckResDataExt ctx)
    {
        // Passes only when the maximum is at most 1 (exactly 1.0 passes), neither cone check
        // failed, all base-plate anchors share a type and neither warning applies.
        ctx.CheckStatus = ctx.MaxUnityCheck <= 1 &&
            !ctx.ConcreteConeCheckInTensionFailed &&
            !ctx.ConcreteConeCheckInShearFailed &&
            ctx.AreBasePlatesAnchorsOfSameType &&
            !AnchorCheckResultsHelper.ShouldShowBreakoutInTensionAndConcretePryoutWarning(ctx) &&
            !AnchorCheckResultsHelper.ShouldShowConcreteEdgeFailureWarning(ctx);
    }

    /// <summary> Removes 0, Infinity and NaN unity checks and returns max of the remaining ones, when there's none returns 0 </summary>
    public static double RemoveInvalidValuesAndGetMaxUnityCheck(List<double> unityChecks)
    {
        // Modifies the caller's list in place. Example: [0, 0.4, NaN, 1.2] becomes [0.4, 1.2] and
        // returns 1.2.
        unityChecks.RemoveAll(u => u == 0 || double.IsInfinity(u) || double.IsNaN(u));
        if (unityChecks.Any())
        {
            return unityChecks.Max();
        }

        return 0;
    }
}
