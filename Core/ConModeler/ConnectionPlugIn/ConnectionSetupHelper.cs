using AnalysisModel;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Hands a connection's header and analysis setup to the analysis model that is made of it.
    /// </summary>
    public static class ConnectionSetupHelper
    {
        /// <summary>
        /// The model's settings from the connection: its design code and kind of analysis (as the
        /// model's creation and the code bridges read them) and, from the setup, the plastic strain
        /// limit, the deformation check and the resistances' partial factor (gamma_M2).
        /// </summary>
        public static void SetMeshData(IAnalysisModel analysisModel, IConnectionSetup setup, ConnectionDataContract dataWs)
        {
            MeshSetupData meshSetup = analysisModel.MeshSetupData;
            meshSetup.DesignCode = (int)dataWs.HeaderData.DesignCode;
            meshSetup.AnalysisCheck = (int)dataWs.HeaderData.AnalysisCheck;
            meshSetup.LimitStrain = setup.PlasticStrainLimit;
            meshSetup.LimitDeformationCheck = setup.LimitDeformationCheck;
            meshSetup.SafeFactor = setup.GammaM2;
        }
    }
}
