using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AnalysisModel;
using AnalysisModelCreator;
using CI.K2Solver;
using GALVENO.Services.Steel.FireDesign;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The stability (buckling) analysis of a connection: the stress model made anew, the linear
    /// buckling model over it (ConItemFEM's stability model), loaded by each case and written to the
    /// case's Stability folder, and one solver task for each case.
    /// </summary>
    public class AnalysisExecutorStability : AnalysisExecutor
    {
        public AnalysisExecutorStability(IConFemSolverService solverService, IConItemFEM conItemFEM, CancellationToken cancellationToken, ISteelFireDesign steelFireDesign)
            : base(solverService, conItemFEM, cancellationToken, steelFireDesign)
        {
        }

        /// <summary>
        /// The buckling analysis of every case at its own loads. False when the connection cannot be
        /// analysed (no task is made) or when a task failed.
        /// </summary>
        public bool StabilityAnalysis(bool silent, out List<FemSolverServiceTask> solverTasks)
        {
            solverTasks = new List<FemSolverServiceTask>();
            return this.PrepareTasksForStabilityAnalysis(ref solverTasks) && this.RunTasks(silent, solverTasks);
        }

        /// <summary>
        /// Makes the stress model, builds the stability model over it (linear, buckling, with the
        /// springs' stiffness), gives it the eigenvalue card and the buckling subcase with its
        /// supports, and writes it for each case, loaded by the case, to the case's Stability
        /// folder. False, with no task, when the connection cannot be analysed or has no model.
        /// </summary>
        public bool PrepareTasksForStabilityAnalysis(ref List<FemSolverServiceTask> solverTasks)
        {
            IAnalysisModel model = this.ConItemFEM.AnalysisModel;
            if (!this.SetMeshAndCheckModel(model))
            {
                return false;
            }

            ConnectionAnalysisDispatch dispatch = ConnectionEditorAnalysis.CreateDispatch();
            model.Clear();
            dispatch.GenerateAnalysModel(this.ConItemFEM.ConItemModel.ConnectionModel, model, SolverAnalysisType.FEM, this.cancellationToken);
            this.ConItemFEM.FullRegenerateResults();
            IAnalysisModel stability = this.ConItemFEM.AnalysisModelStability;
            if (stability == null || !stability.Nodes.Any())
            {
                return false;
            }

            ConnectionSetupHelper.SetMeshData(stability, this.connItem.ConnectionAnalysisSetup, this.connItem.DataWs);
            dispatch.SetEigb(stability, stability.EigbIgnoreList);
            dispatch.AddBucklingSubCase(stability);
            SolverLoadCase bucklingCase = stability.LoadCases.Last();

            IDictionary<int, string> nasPaths = ConnectionEditorAnalysis.GetNasPathStability(this.ConItemFEM.NasPaths, stability.FileNameNoExt);
            foreach (var item in nasPaths)
            {
                this.cancellationToken.ThrowIfCancellationRequested();
                stability.Directory = Path.GetDirectoryName(item.Value);
                stability.DeleteSolverFiles();

                // The case's loads are made on the stress model, whose maps place them; the stability
                // model takes them with its buckling subcase.
                dispatch.UpdateLoad(this.ConItemFEM.CalcCases[item.Key], model, 1.0);
                stability.LoadCases.Clear();
                foreach (SolverLoadCase loadCase in model.LoadCases)
                {
                    stability.LoadCases.Add(loadCase);
                }

                stability.LoadCases.Add(bucklingCase);
                ((AnalysisModelK2)stability).WriteSolverInput();
            }

            this.FillSolverTasks(nasPaths, ref solverTasks);
            return true;
        }
    }
}
