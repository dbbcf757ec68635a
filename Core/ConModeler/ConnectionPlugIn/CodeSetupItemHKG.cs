using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The code setup of the Hong Kong code (Code of Practice for the Structural Use of Steel): the
    /// material factors, the concrete's partial factor, the fillet welds' check method and the
    /// anchors' length for their stiffness beside the common setup.
    /// </summary>
    [System.Runtime.InteropServices.Guid("9D47C1A2-3E86-4F19-B5D0-7C2E8A4B6D33")]
    public class CodeSetupItemHKG : CodeSetupItem
    {
        public CodeSetupItemHKG(IUnitsProvider units)
            : base(units)
        {
        }

        protected enum CodeSetupIdHKG
        {
            FilletWeldCheck = 2100,
            AnchorStiffCalcLength
        }

        public double GammaM1(LibItemData libData) => ReadDouble(libData, (int)CodeSetupId.GammaM1, 1.0);

        public double GammaM2(LibItemData libData) => ReadDouble(libData, (int)CodeSetupId.GammaM2, 1.0);

        /// <summary>
        /// The concrete's partial safety factor.
        /// </summary>
        public double GammaM(LibItemData libData) => ReadDouble(libData, (int)CodeSetupId.GammaC, 1.5);

        /// <summary>
        /// How the fillet welds are checked, by its name.
        /// </summary>
        public string GetFilletWeldCheckMethod(LibItemData libData) => ReadEnum(libData, (int)CodeSetupIdHKG.FilletWeldCheck, WeldCheckMethodHK.FilletWeldCheck).ToString();

        /// <summary>
        /// The anchors' free length for their stiffness, in anchor diameters.
        /// </summary>
        public double AnchorStiffCalcLength(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdHKG.AnchorStiffCalcLength, 8);
    }
}
