using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;

namespace SyneLin.Connections.Wrapper
{
    /// <summary>
    /// The ductility of a reinforcing bar used as an anchor (EN 1992-1-1 Annex C: k = ft / fy of at
    /// least 1.05 for class A).
    /// </summary>
    public static class ReinforcementConnectorProp
    {
        private const double MinValidDuctilityFactor = 1.05;

        public static double GetMinValidDuctilityFactor()
        {
            return MinValidDuctilityFactor;
        }

        /// <summary>True when the bar's diagram has an inclined top branch and its k is a valid one.</summary>
        public static bool IsBilinerWithAnInclinedTopBranchAndValidDuctilityFactor(IMatReinforcementECEN material)
        {
            return material.Diagram == ReinfDiagramType.BilinearWithAnInclinedTopBranch && material.DuctilityFactorK >= MinValidDuctilityFactor;
        }
    }
}
