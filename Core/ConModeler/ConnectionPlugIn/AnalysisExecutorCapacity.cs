using System.Collections.Generic;
using System.Threading;
using CI.K2Solver;
using GALVENO.Services.Steel.FireDesign;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The maximum capacity analysis of a connection (the advanced module's, which ConItemFEM
    /// offers only where its licence check grants it).
    /// </summary>
    public class AnalysisExecutorCapacity : AnalysisExecutor
    {
        public AnalysisExecutorCapacity(IConFemSolverService solverService, IConItemFEM conItemFEM, CancellationToken cancellationToken, ISteelFireDesign steelFireDesign)
            : base(solverService, conItemFEM, cancellationToken, steelFireDesign)
        {
        }

        /// <summary>
        /// Analyses the maximum capacity cases (ConItemFEM makes them of the max-capacity load
        /// effects): the model, made for the maximum capacity check, loads each case by the
        /// capacity load (see ConnectionEditorAnalysis.WriteModelsForPlasticAnalysis).
        /// </summary>
        public bool PlasticAnalysisMaxCapacity(bool silent, out List<FemSolverServiceTask> solverTasks)
        {
            return this.PlasticAnalysisDefault(silent, out solverTasks);
        }
    }
}
