using CI.StructModel;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Document settings of the thin-walled steel code on a structural model. The linear beam FEM
    /// that stands in for the solver reads no code settings, so nothing is set.
    /// </summary>
    internal static class Steel_Thin_Walled_Structures
    {
        internal static void setDocmentSettings(IStructuralModel model)
        {
        }
    }
}
