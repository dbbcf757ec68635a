using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Stands in for 026's CodeSetupItemAISC (the AISC code setup, not in the build yet: it stands on
    /// the library item definitions and the connection setups that no file holds): the values the
    /// report reads of the AISC setup, with the defaults 026's readers give. When 026's class comes
    /// in, this copy goes.
    /// </summary>
    [System.Runtime.InteropServices.Guid("64D0B918-C78B-4EF8-82E7-943FAC8026AF")]
    public class CodeSetupItemAISC : CodeSetupItem
    {
        public CodeSetupItemAISC(IUnitsProvider units)
            : base(units)
        {
        }

        public new double FrictionCoeff(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdAlfa.FrictionCoeff, 0.25);

        public new double DistanceDiameterBetween(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdAlfa.DistanceDiameterBetweenAISC, 2.2);

        public new double DistanceDiameterEdge(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdAlfa.DistanceDiameterEdgeAISC, 1.2);

        public bool DeformationBoltHole(LibItemData libData) => ReadBool(libData, (int)CodeSetupIdAlfa.DeformationBoltHole, false);
    }
}
