/*
 * Runs a two-stage plastic analysis of a connection. The first solver pass runs on the Total
 * analysis model. If none of its tasks failed, a second pass is driven by the last load factor
 * each design case reached. PrepareTasksForTotalAnalysis builds the solver models and tasks,
 * TotalFactors reads the factors back from each case's result folder, and RunPlastictyTotalValues
 * queues the second pass. Both passes block until the solver service finishes.
 */
using System;

using System.Linq;
using System.Collections.Generic;
using System.Threading;

using AnalysisModel;
using AnalysisModelCreator;

using CI.K2Solver;
using CI.StructModel.Structure;
using GALVENO.Services.Steel.FireDesign;

namespace ConModeler.ConnectionPlugIn
{
    public class AnalysisExecutorTotal : AnalysisExecutor
	{
        public AnalysisExecutorTotal(IConFemSolverService solverService, IConItemFEM conItemFEM, CancellationToken cancellationToken, ISteelFireDesign steelFireDesign) : base(solverService, conItemFEM, cancellationToken, steelFireDesign)
		{
		}

		/// <summary>
		/// Returns false only when task preparation fails. Once the solver has run it returns true,
		/// and any failures show only in the task statuses left in solverTasks.
		/// </summary>
		public bool PlasticAnalysisTotalCapacity(bool silent, out List<FemSolverServiceTask> solverTasks)
		{
			bool _res = true;
			solverTasks = new List<FemSolverServiceTask>();
			IDictionary<int, string> nasPathsTotal = null;
			if (!PrepareTasksForTotalAnalysis(ref solverTasks, ref nasPathsTotal))
			{
				return false;
			}

			SolverService.RunAnalysis(solverTasks, silent).Wait();

			// check results;
			foreach (var item in  solverTasks)
			{
				// The status is a set of flags, so any task with the Failed bit set stops the
				// second pass from running.
				if ((item.SolverTaskStatus.CurrentStatus & TaskStatus.Failed) > 0)
				{
					_res = false;
					break;
				}
			}

			// find Loadfactors and Run material nonlinear solution if possible
			if (_res)
			{
				IDictionary<int, double> totalFactors = TotalFactors(nasPathsTotal, this.ConItemFEM.AnalysisModelTotal);
				// The header's check type is switched to stress only for the second pass and then
				// set back, so the connection keeps its own setting.
				ConnectionHeaderData.AnalysisCheckType oldCheckType = connItem.DataWs.HeaderData.AnalysisCheck;
				//we run the analysis when for the sucessful Total
				connItem.DataWs.HeaderData.AnalysisCheck = ConnectionHeaderData.AnalysisCheckType.eStress;

				RunPlastictyTotalValues(silent, totalFactors);

				connItem.DataWs.HeaderData.AnalysisCheck = oldCheckType;
			}

			// Marks results as not loaded, since new solver output has been written.
			this.ConItemFEM.ResultsLoaded = false;

			return true;
		}

		private IDictionary<int, double> TotalFactors(IDictionary<int, string> nasPathsTotal, IAnalysisModel analysisModel)
		{
			#region Load factors for all design cases	

			IDictionary<int, double> totalFactors = new Dictionary<int, double>(nasPathsTotal.Count);
			ISolverStatus solverStatus;
			foreach (var item in nasPathsTotal)
			{
				// One model object is pointed at each case's folder in turn, so the reads below
				// see that case's output. Cases without a readable status or without factors get
				// no entry. For factors 0.2, 0.5 and 0.83, the case stores 0.83.
				analysisModel.Directory = System.IO.Path.GetDirectoryName(item.Value);
				if (analysisModel.SolverStatus(out solverStatus))
				{
					IList<double> factors = ConItemFEM.GetLoadFactors(analysisModel);
					if (factors.Any())
					{
						double factor = factors[factors.Count - 1];
						totalFactors.Add(item.Key, factor);
					}
				}
			}

			#endregion
			return totalFactors;
		}

		public bool RunPlastictyTotalValues(bool silent, IDictionary<int, double> totalFactors)
		{
			List<FemSolverServiceTask> solverTasks = new List<FemSolverServiceTask>();
			if (!PrepareTasksForPlasticAnalysisProcess(ref solverTasks, totalFactors))
			{
				return false;
			}

			this.SolverService.RunAnalysis(solverTasks, silent).Wait();

			// check results;
			bool hasErrors = false;
			foreach (var item in solverTasks)
			{
				if ((item.SolverTaskStatus.CurrentStatus & TaskStatus.Failed) > 0)
				{
					hasErrors = true;
					break;
				}
			}

			return !hasErrors;
		}

		public bool PrepareTasksForTotalAnalysis(ref List<FemSolverServiceTask> solverTasks, ref IDictionary<int, string> nasPathsTotal)
		{
			// Old Total results are deleted first. The Total model is created only when it is
			// missing and is reused after that.
			this.ConItemFEM.DeleteResultsTotal();
			// Different folder for the first (Total) stage model
			if (this.ConItemFEM.AnalysisModelTotal == null)
				this.ConItemFEM.AnalysisModelTotal = new AnalysisModelK2();

			// First step of analysis (Total)
			ConnectionEditorAnalysis connEditorAnalysis = new ConnectionEditorAnalysis(connItem.ConnectionID, connItem.ProjectPathRoot, false);
			// set mesh data		
			ConnectionSetupHelper.SetMeshData(this.ConItemFEM.AnalysisModelTotal, connItem.ConnectionAnalysisSetup, connItem.DataWs);
        
			// A failed model check returns before any solver model is built, which leaves
			// solverTasks empty.
			if (!Service.Tools.ConnectionModelChecker.CheckModelForAnalysis(this.ConItemFEM.ConItemModel.ConnectionModel, connItem.ConnectionAnalysisSetup, connItem.DataWs, this.ConItemFEM.CalcCases, this.ConItemFEM.ConItemModel.ScriptContext.NonConformityIssues))
				return false;
        
			try
			{
				IList<IMember2D> excludedMembers = null;
				// Maps each design case to the path of its generated solver input. FillSolverTasks
				// turns these paths into tasks.
				nasPathsTotal = connEditorAnalysis.CreateModelsForPlasticAnalysis(ConItemFEM.ConItemModel.ConnectionModel, ConItemFEM.AnalysisModelTotal, ConItemFEM.CalcCases, null, ref excludedMembers, cancellationToken, this.steelFireDesign);
			}
			catch (System.Exception ex)
			{
				throw ex;
			}

			// Calculate analysis results
			FillSolverTasks(nasPathsTotal, ref solverTasks);

			return true;
		}
	}
}
