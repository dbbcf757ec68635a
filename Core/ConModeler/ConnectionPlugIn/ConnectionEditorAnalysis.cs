using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AnalysisModel;
using AnalysisModelCreator;
using CI.StructModel.CodeEditions;
using CI.StructModel.Structure;
using GALVENO.Services.Steel.FireDesign;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using SyneLin.Connections.Model;
using SyneLin.WsBase;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The analysis of a connection in the editor: where each stage's solver input stands. Each
    /// load case has its folder (its stress analysis' input file); the stability, stiffness, total
    /// capacity and capacity-limit stages of the case are written to subfolders of it, named by the
    /// stage. An instance writes a connection's models for the solver, in its project's folder.
    /// </summary>
    public class ConnectionEditorAnalysis
    {
        private readonly System.Guid connectionId;

        private readonly string projectPathRoot;

        private readonly bool deleteSolverFiles;

        /// <param name="connectionId">The connection, whose cases' folders are in the project's archive.</param>
        /// <param name="projectPathRoot">The project's folder.</param>
        /// <param name="deleteSolverFiles">Whether each case's earlier solver files of the model go before
        /// its input is written (the total capacity analysis deletes its results itself first).</param>
        public ConnectionEditorAnalysis(System.Guid connectionId, string projectPathRoot, bool deleteSolverFiles)
        {
            this.connectionId = connectionId;
            this.projectPathRoot = projectPathRoot;
            this.deleteSolverFiles = deleteSolverFiles;
        }

        /// <summary>
        /// Makes the connection's analysis model (003's ConnectionAnalysisDispatch, with the steel
        /// settings, the fire design service and the code edition that the application's shared
        /// container holds) and writes each case's model for the solver (see
        /// WriteModelsForPlasticAnalysis). The steel fire design and the excluded members are not
        /// read: the model's creation takes the fire design of a fire resistance check from the
        /// fire design service, and leaves out no member. Gives each case's input file.
        /// </summary>
        public IDictionary<int, string> CreateModelsForPlasticAnalysis(IConnectionModel connectionModel, IAnalysisModel analysisModel, IDictionary<int, ConnectionCalcCase> calcCases, IDictionary<int, double> loadFactors, ref IList<IMember2D> excludedMembers, CancellationToken cancellationToken, ISteelFireDesign steelFireDesign)
        {
            ConnectionAnalysisDispatch dispatch = CreateDispatch();
            dispatch.GenerateAnalysModel(connectionModel, analysisModel, SolverAnalysisType.FEM, cancellationToken);
            return WriteModelsForPlasticAnalysis(dispatch, analysisModel, calcCases, loadFactors, cancellationToken);
        }

        /// <summary>
        /// The maker of a connection's analysis model, with the fire design service, the steel
        /// settings and the code edition that the application's shared container holds.
        /// </summary>
        public static ConnectionAnalysisDispatch CreateDispatch()
        {
            IUnityContainer container = SharedAppData.Container;
            return new ConnectionAnalysisDispatch(
                container.IsRegistered<SyneLin.ConnectionCalculator.FireDesign.IFireDesignService>() ? container.Resolve<SyneLin.ConnectionCalculator.FireDesign.IFireDesignService>() : null,
                container.Resolve<ISteelSettingsProvider>(),
                container.IsRegistered<ICodeEditionData>() ? container.Resolve<ICodeEditionData>() : null);
        }

        /// <summary>
        /// Writes each case's model for the solver, from the analysis model that the dispatch made:
        /// the model is moved to the case's folder (ProjectPathRoot/Archiv/connection/case, or its
        /// Total subfolder for a total capacity model) and loaded by the case: by its forces times
        /// its load factor (1 where no factors are given; with factors, a case of none is not
        /// analysed), or, for a maximum capacity model, by the capacity load with the load ratio
        /// that reaches the analysed member's design force. A total capacity model gets its
        /// increments and strain limits first. Gives each case's input file.
        /// </summary>
        public IDictionary<int, string> WriteModelsForPlasticAnalysis(ConnectionAnalysisDispatch dispatch, IAnalysisModel analysisModel, IDictionary<int, ConnectionCalcCase> calcCases, IDictionary<int, double> loadFactors, CancellationToken cancellationToken)
        {
            var analysisCheck = (ConnectionAnalysisTypeCheck)analysisModel.MeshSetupData.AnalysisCheck;
            if (analysisCheck == ConnectionAnalysisTypeCheck.eTotalCapacity)
            {
                dispatch.UpdateForTotalCapacity(analysisModel);
            }

            IDictionary<int, string> nasPaths = calcCases.Keys
                .Where(id => loadFactors == null || loadFactors.ContainsKey(id))
                .ToDictionary(id => id, id => Path.Combine(this.projectPathRoot, "Archiv", this.connectionId.ToString(), id.ToString(), analysisModel.FileNameNoExt + ".nas"));
            if (analysisCheck == ConnectionAnalysisTypeCheck.eTotalCapacity)
            {
                nasPaths = GetNasPathTotal(nasPaths, analysisModel.FileNameNoExt);
            }

            foreach (var item in nasPaths)
            {
                cancellationToken.ThrowIfCancellationRequested();
                ConnectionCalcCase calcCase = calcCases[item.Key];
                analysisModel.Directory = Path.GetDirectoryName(item.Value);
                if (this.deleteSolverFiles)
                {
                    analysisModel.DeleteSolverFiles();
                }

                if (analysisCheck == ConnectionAnalysisTypeCheck.eMaxCapacity)
                {
                    dispatch.UpdateLoadCapacity(calcCase, analysisModel);
                    dispatch.UpdateFmax(calcCase, analysisModel, calcCase.Model);
                }
                else
                {
                    dispatch.UpdateLoad(calcCase, analysisModel, loadFactors == null ? 1.0 : loadFactors[item.Key]);
                }

                ((AnalysisModelK2)analysisModel).WriteSolverInput();
            }

            return nasPaths;
        }

        /// <summary>
        /// The load levels the stiffness analysis is also run at (0.5 and 1.5 times the load).
        /// </summary>
        public enum CapacityLimit
        {
            Capacity05,
            Capacity15
        }

        public static IDictionary<int, string> GetNasPathStability(IDictionary<int, string> nasPaths, string fileNameNoExt)
        {
            return GetNasPathStage(nasPaths, "Stability", fileNameNoExt);
        }

        public static IDictionary<int, string> GetNasPathStiffness(IDictionary<int, string> nasPaths, string fileNameNoExt)
        {
            return GetNasPathStage(nasPaths, "Stiffness", fileNameNoExt);
        }

        public static IDictionary<int, string> GetNasPathTotal(IDictionary<int, string> nasPaths, string fileNameNoExt)
        {
            return GetNasPathStage(nasPaths, "Total", fileNameNoExt);
        }

        public static IDictionary<int, string> GetNasPathCapacity(IDictionary<int, string> nasPaths, string fileNameNoExt, CapacityLimit capacityLimit)
        {
            return GetNasPathStage(nasPaths, capacityLimit.ToString(), fileNameNoExt);
        }

        /// <summary>
        /// The input file of each case's stage: in the stage's subfolder of the case's folder.
        /// </summary>
        private static IDictionary<int, string> GetNasPathStage(IDictionary<int, string> nasPaths, string stage, string fileNameNoExt)
        {
            return nasPaths.ToDictionary(p => p.Key, p => Path.Combine(Path.GetDirectoryName(p.Value) ?? string.Empty, stage, fileNameNoExt + ".nas"));
        }
    }
}
