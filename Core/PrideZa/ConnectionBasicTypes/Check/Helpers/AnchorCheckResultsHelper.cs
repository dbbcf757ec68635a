using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.ConnectionBasicTypes.Check.Helpers
{
    /// <summary>
    /// What an anchor's result says beyond its unity checks: whether it carries tension or shear,
    /// and whether the concrete checks of its group are out of their scope because the anchors
    /// interact with those of another base plate (so a warning stands in for them).
    /// </summary>
    public static class AnchorCheckResultsHelper
    {
        public static bool IsTensionForce(IAnchorCheckResData result) => result.BoltTensionForce > 0.0;

        public static bool IsShearForce(IAnchorCheckResData result) => result.BoltShearForce > 0.0;

        public static bool ShouldShowBreakoutInTensionAndConcretePryoutWarning(IAnchorCheckResData result)
        {
            return result.ConeBreakoutCheckType != ConeBreakoutCheckType.NoCheck && result.IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate;
        }

        public static bool ShouldShowConcreteEdgeFailureWarning(IAnchorCheckResData result)
        {
            return result.ConeBreakoutCheckType != ConeBreakoutCheckType.NoCheck
                && (result.IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate || result.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces);
        }
    }
}
