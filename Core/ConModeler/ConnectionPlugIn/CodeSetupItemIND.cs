using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The code setup of the Indian code (IS 800): the bolts' greatest grip length and the rule of
    /// the concrete's compression check beside the common setup.
    /// </summary>
    [System.Runtime.InteropServices.Guid("4F2A6C8E-1B3D-4E57-9C0A-2D6E8F1A4B44")]
    public class CodeSetupItemIND : CodeSetupItem
    {
        public CodeSetupItemIND(IUnitsProvider units)
            : base(units)
        {
        }

        protected enum CodeSetupIdIND
        {
            BoltMaxGripLength = 2200,
            CrtCompCheck
        }

        /// <summary>
        /// The bolts' greatest grip length, in bolt diameters (IS 800 10.3.3.2).
        /// </summary>
        public double BoltMaxGripLength(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdIND.BoltMaxGripLength, 8);

        /// <summary>
        /// The code whose rule checks the concrete in compression, by its name.
        /// </summary>
        public string CrtCompCheckIS(LibItemData libData) => ReadEnum(libData, (int)CodeSetupIdIND.CrtCompCheck, PrideZa.ConnectionBasicTypes.Data.CrtCompCheckIS.IS800).ToString();
    }
}
