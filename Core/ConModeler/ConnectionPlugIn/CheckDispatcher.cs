using GALVENO.Results.Presenter;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The dispatch of a connection's checks that read the finite-element results themselves: the
    /// plates' strains, contact stresses and local deformations, the bolts' info, the stiffness,
    /// total capacity and summary of the checks, written into the check data it is made with.
    /// </summary>
    public partial class CheckDispatcher
    {
        private readonly IConnectionSetup setup;
        private readonly CheckResultsData checkData;
        private readonly IConItemChecks owner;
        private readonly IConItemFEM conItemFem;
        private IResultsData resultsData;
        private ConnectionDataContract dataWs;

        public CheckDispatcher(IConnectionSetup setup, CheckResultsData checkData, IConItemChecks owner, IConItemFEM conItemFem)
        {
            this.setup = setup;
            this.checkData = checkData;
            this.owner = owner;
            this.conItemFem = conItemFem;
        }

        public IConnectionModel ConnectionModel { get; set; }

        public CodeType DesignCode { get; set; }

        public AmericanSubcode DesignSubcode { get; set; }

        public ConnectionHeaderData.AnalysisCheckType AnalysisCheck { get; set; }

        /// <summary>
        /// The results (with the settings they are read with) and the connection's data the checks read.
        /// </summary>
        public void SetResultsProperty(IResultsData resultsData, ConnectionDataContract dataWs)
        {
            this.resultsData = resultsData;
            this.dataWs = dataWs;
        }
    }
}
