using ConModeler.ConnectionPlugIn;
using CI.K2Solver;
using GALVENO.Services.Steel.FireDesign;
using System.Collections.Generic;
using System.Threading;

namespace PrideZa.ConnectionChecks.CBFEM
{
    internal class FESolverResults : IFESolverResults
    {
        public bool Success { get;  set; }
        public List<FemSolverServiceTask> SoverTasks { get; set; }
    }

	/// <summary>
	/// Class PlasticFEAnalysis.
	///  Takes an instance of class ConnectionDataContract,
	///  performs all computational steps for obtaining steel class (non-linear
	///  analysis) and returns the results.
	/// </summary>
	public class PlasticFEAnalysis
    {
        /// <summary>
        /// The solver service
        /// </summary>
        private IConFemSolverService SolverService { get; set; }

		/// <summary>
		/// The SteelFireDesign
		/// </summary>
		private ISteelFireDesign steelFireDesign { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="PlasticFEAnalysis" /> class.
		/// </summary>
		/// <param name="solverService">The solver service.</param>
		/// <param name="steelFireDesign">The steel fire design.</param>
		public PlasticFEAnalysis(IConFemSolverService solverService, ISteelFireDesign steelFireDesign)
        {
            this.SolverService = solverService;
            this.steelFireDesign = steelFireDesign;
        }
        
        /// <summary>
        /// Runs the analysis.
        /// </summary>
        /// <param name="conItemFEM">The connection item FEM.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="silent">if set to <c>true</c> [silent].</param>
        /// <returns>The solver results.</returns>
        public IFESolverResults RunAnalysis(IConItemFEM conItemFEM, CancellationToken cancellationToken, bool silent = true)
        {
            bool result = false;
            // Every branch assigns this through its out parameter, so it never stays at its
            // initial null.
            List<FemSolverServiceTask> solverTasks = null;
            FESolverResults poStavu = new FESolverResults();

            // Max capacity is tested first. If both capacity modes were reported, max capacity
            // wins, so the order of these checks matters.
            if (conItemFEM.IsMaxCapacityEvaluation())
            {
                AnalysisExecutorCapacity solvExec = new AnalysisExecutorCapacity(this.SolverService, conItemFEM, cancellationToken, this.steelFireDesign);
                result = solvExec.PlasticAnalysisMaxCapacity(silent, out solverTasks);
            }
            else if(conItemFEM.IsTotalCapacityEvaluation())
            {
				var solvExec = new AnalysisExecutorTotal(this.SolverService, conItemFEM, cancellationToken, this.steelFireDesign);
                result = solvExec.PlasticAnalysisTotalCapacity(silent, out solverTasks);
            }
            else
            {
                // Reached only when neither max-capacity nor total-capacity evaluation applies.
                var solvExec = new AnalysisExecutor(this.SolverService, conItemFEM, cancellationToken, this.steelFireDesign);
                result = solvExec.PlasticAnalysisDefault(silent, out solverTasks);
            }

            // Success is whatever the chosen executor returned; the solver tasks are passed on
            // unchanged.
            poStavu.Success = result;
            poStavu.SoverTasks = solverTasks;

			return poStavu;
        }
    }
}
