using System.Linq;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Model;

namespace AnalysisModelCreatorConnection
{
    /// <summary>
    /// Material values the joint's analysis and checks read.
    /// </summary>
    public static class AnalysisModelCreatorOperations
    {
        /// <summary>The ultimate strength of a steel for the thickness (0 for a material that is no steel).</summary>
        public static double GetMaterialFu(IMaterial material, double thickness)
        {
            return material is IMatSteel steel ? steel.GetFu(thickness) : 0.0;
        }

        /// <summary>
        /// The ultimate strength a weld is designed with: its consumable's where one is given, else the
        /// weld material's, and where neither is given the weakest joined part's.
        /// </summary>
        public static double GetWeldMaterialFu(IOpenWeld weld)
        {
            if (weld.Material?.WeldingMaterial is IWeldingMaterial consumable && consumable.Fu > 0)
            {
                return consumable.Fu;
            }

            if (weld.Material != null && weld.Material.Fu > 0)
            {
                return weld.Material.Fu;
            }

            return weld.ConnectedParts.Min(p => GetMaterialFu(p.Material, p.Thickness));
        }
    }
}
