using System.Collections.Generic;
using AnalysisModel;
using CI.StructModel.Structure;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.Results
{
    /// <summary>
    /// What LoadResultsCommand loads a connection's analysis results with: the analysis models
    /// (plastic and stability), the drawing and check setups, the results to load into, the
    /// connection and its members, the solver's results and the connection's check results.
    /// </summary>
    public class ResultsCommandArg
    {
        public IAnalysisModel AnalysisModel { get; set; }

        public IAnalysisModel AnalysisModelForStability { get; set; }

        public ConnectionDrawingSetup DrawSetup { get; set; }

        public CheckSetupData CheckSetup { get; set; }

        public IConnectionSetup ConnectionAnalysisSetup { get; set; }

        public IResultsData ResultsData { get; set; }

        public IList<IMember2D> StructMembers2D { get; set; }

        public IConnectionModel ConnectionModel { get; set; }

        public ISolverResultManager SolverManager { get; set; }

        public CheckResultsData ConnectionCheckResults { get; set; }
    }
}
