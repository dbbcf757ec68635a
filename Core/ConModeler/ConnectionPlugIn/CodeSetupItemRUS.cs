using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The code setup of the Russian code (SP 16.13330): the analysis' stop at the limit strain, the
    /// members' working condition factor, the preloaded bolts' loading, the welding and the anchors'
    /// length for their stiffness beside the common setup.
    /// </summary>
    [System.Runtime.InteropServices.Guid("B1E53D7A-8C24-4A6F-90D3-5E7A1C2B8F55")]
    public class CodeSetupItemRUS : CodeSetupItem
    {
        public CodeSetupItemRUS(IUnitsProvider units)
            : base(units)
        {
        }

        protected enum CodeSetupIdRUS
        {
            StopAtLimitStrain = 2300,
            StructuralFi,
            PreloadedBoltsLoadType,
            WeldingType,
            AnchorLenStiff
        }

        public bool StopAtLimitStrain(LibItemData libData) => ReadBool(libData, (int)CodeSetupIdRUS.StopAtLimitStrain, false);

        /// <summary>
        /// The working condition factor of the members, gamma_c.
        /// </summary>
        public double Structural_Fi(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdRUS.StructuralFi, 1.0);

        public PreloadedBoltsLoadTypeSNIP GetPreloadedBoltsLoadTypeSNIP(LibItemData libData) => ReadEnum(libData, (int)CodeSetupIdRUS.PreloadedBoltsLoadType, default(PreloadedBoltsLoadTypeSNIP));

        public WeldingTypeSNIP GetWeldingTypeSNIP(LibItemData libData) => ReadEnum(libData, (int)CodeSetupIdRUS.WeldingType, default(WeldingTypeSNIP));

        /// <summary>
        /// The anchors' free length for their stiffness, in anchor diameters.
        /// </summary>
        public double AnchorLenStiff(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdRUS.AnchorLenStiff, 8);
    }
}
