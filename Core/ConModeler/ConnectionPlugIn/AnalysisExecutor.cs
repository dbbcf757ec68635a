using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AnalysisModel;
using CI.K2Solver;
using CI.StructModel.Structure;
using GALVENO.Services.Steel.FireDesign;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Runs a connection's plastic analysis: each calculation case's model is written for the
    /// solver (ConnectionEditorAnalysis) and the solver service runs one task for each.
    /// </summary>
    public class AnalysisExecutor
    {
        /// <summary>The connection's data, setup and folder.</summary>
        protected readonly IConnItemPersitence connItem;

        protected readonly CancellationToken cancellationToken;

        protected readonly ISteelFireDesign steelFireDesign;

        public AnalysisExecutor(IConFemSolverService solverService, IConItemFEM conItemFEM, CancellationToken cancellationToken, ISteelFireDesign steelFireDesign)
        {
            this.SolverService = solverService;
            this.ConItemFEM = conItemFEM;
            this.cancellationToken = cancellationToken;
            this.steelFireDesign = steelFireDesign;
            this.connItem = conItemFEM.ConItemModel.ConnItemPersitence;
        }

        protected IConFemSolverService SolverService { get; }

        protected IConItemFEM ConItemFEM { get; }

        /// <summary>
        /// The stress analysis of every case at its own loads. False when the connection cannot be
        /// analysed (no task is made) or when a task failed.
        /// </summary>
        public bool PlasticAnalysisDefault(bool silent, out List<FemSolverServiceTask> solverTasks)
        {
            solverTasks = new List<FemSolverServiceTask>();
            return this.PrepareTasksForPlasticAnalysisProcess(ref solverTasks, null) && this.RunTasks(silent, solverTasks);
        }

        /// <summary>
        /// Runs the tasks and marks the results as not loaded, so they are read again after the new
        /// solve. False when a task failed.
        /// </summary>
        protected bool RunTasks(bool silent, List<FemSolverServiceTask> solverTasks)
        {
            this.SolverService.RunAnalysis(solverTasks, silent).Wait();
            this.ConItemFEM.ResultsLoaded = false;
            return !solverTasks.Any(t => (t.SolverTaskStatus.CurrentStatus & TaskStatus.Failed) > 0);
        }

        /// <summary>
        /// Writes each case's stress model for the solver (its input file) and gives the tasks,
        /// without running them. False, with no task, when the connection cannot be analysed.
        /// </summary>
        public bool PlasticAnalysisDefaultNasFile(out List<FemSolverServiceTask> solverTasks)
        {
            solverTasks = new List<FemSolverServiceTask>();
            return this.PrepareTasksForPlasticAnalysisProcess(ref solverTasks, null);
        }

        /// <summary>
        /// Writes the stress model of each case for the solver and adds its task: at its own loads,
        /// or, with load factors, at its factor (a case of none is not analysed). False, with no
        /// task, when the connection cannot be analysed.
        /// </summary>
        public bool PrepareTasksForPlasticAnalysisProcess(ref List<FemSolverServiceTask> solverTasks, IDictionary<int, double> loadFactors)
        {
            ConnectionEditorAnalysis connEditorAnalysis = new ConnectionEditorAnalysis(this.connItem.ConnectionID, this.connItem.ProjectPathRoot, true);
            if (!this.SetMeshAndCheckModel(this.ConItemFEM.AnalysisModel))
            {
                return false;
            }

            IList<IMember2D> excludedMembers = null;
            IDictionary<int, string> nasPaths = connEditorAnalysis.CreateModelsForPlasticAnalysis(this.ConItemFEM.ConItemModel.ConnectionModel, this.ConItemFEM.AnalysisModel, this.ConItemFEM.CalcCases, loadFactors, ref excludedMembers, this.cancellationToken, this.steelFireDesign);
            this.FillSolverTasks(nasPaths, ref solverTasks);
            return true;
        }

        /// <summary>
        /// Gives the model the mesh of the connection's setup, and whether the connection can be analysed.
        /// </summary>
        protected bool SetMeshAndCheckModel(IAnalysisModel model)
        {
            ConnectionSetupHelper.SetMeshData(model, this.connItem.ConnectionAnalysisSetup, this.connItem.DataWs);
            return Service.Tools.ConnectionModelChecker.CheckModelForAnalysis(this.ConItemFEM.ConItemModel.ConnectionModel, this.connItem.ConnectionAnalysisSetup, this.connItem.DataWs, this.ConItemFEM.CalcCases, this.ConItemFEM.ConItemModel.ScriptContext.NonConformityIssues);
        }

        /// <summary>
        /// One solver task for each case's input file, described by the case's and the
        /// connection's names.
        /// </summary>
        public void FillSolverTasks(IDictionary<int, string> nasPaths, ref List<FemSolverServiceTask> solverTasks)
        {
            foreach (var item in nasPaths)
            {
                solverTasks.Add(new FemSolverServiceTask
                {
                    CalcCaseId = item.Key,
                    CalcCaseDescription = this.ConItemFEM.CalcCases[item.Key].Name,
                    StructureDescription = this.connItem.DataWs.HeaderData.Name,
                    SolverInputFile = item.Value,
                });
            }
        }
    }
}
