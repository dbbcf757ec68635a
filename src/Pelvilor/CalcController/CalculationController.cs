using CI.Geometry3D;
using GALVENO.Results;
using CI.StructModel.Loading;
using PrideZa.Diagnostics;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Windows;
using GALVENO.Services.Common;
using CI.StructModel;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common.Combinations;

namespace Pelvilor.CalcController
{
	/// <summary>
	/// Base class of the calculation controllers.
	/// </summary>
	public abstract class CalculationController : ProgressImpl, IDisposable
	{
		/// <summary>
		/// One logger for the class, keyed by the type that declares this field.
		/// </summary>
		private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger(MethodBase.GetCurrentMethod().ReflectedType);

		private bool alreadyDisposed;
		private string _projectWorkingDir = string.Empty;

		#region Services

		private IFemResultsService _femResultService;
		private IFemService _femService;
		private ICheckService _checkService;
		private IStructuralModelBuilder _structuralModelBuilder;

		#region Properties

		/// <summary>
		/// Gets the working directory of the project
		/// </summary>
		public string ProjectWorkingDir
		{
			get { return _projectWorkingDir; }
			private set { _projectWorkingDir = value; }
		}

		protected IFemResultsService FemResultsService
		{
			get { return _femResultService; }
			private set { _femResultService = value; }
		}

		protected IFemService FemService
		{
			get { return _femService; }
			private set { _femService = value; }
		}

		protected ICheckService CheckService
		{
			get { return _checkService; }
			private set { _checkService = value; }
		}

		protected IStructuralModelBuilder StructuralModelBuilder
		{
			get { return _structuralModelBuilder; }
			private set { _structuralModelBuilder = value; }
		}

		#endregion Properties

		#endregion Services

		#region Methods

		#region Ctors

		/// <summary>
		/// The working directory is stored unchanged and logged. The services stay unset until
		/// SetServices is called.
		/// </summary>
		public CalculationController(CancellationToken ct, IProgress<ProgressChangedEventArgs> progress, string projectWorkingDir) : base(ct, progress)
		{
			ProjectWorkingDir = projectWorkingDir;
			logger.LogInformation("ProjectWorkingDir" + projectWorkingDir);
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="CalculationController"/> class
		/// </summary>
		~CalculationController()
		{
			// Do not re-create Dispose clean-up code here.
			// Calling Dispose(false) is optimal in terms of
			// readability and maintainability.
			Dispose(false);
		}

		#endregion Ctors

		/// <summary>
		/// Calculates the cross-sections of purlins.
		/// </summary>
		public abstract ICheckResults Calculate(object model);

		public void Dispose()
		{
			Dispose(true);
			// After an explicit Dispose, the finalizer is skipped so cleanup does not run a second
			// time.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// This is the only place that sets the service properties. They are null until it is
		/// called.
		/// </summary>
		public void SetServices(IStructuralModelBuilder structuralModelBuilder, IFemService femService, IFemResultsService resultsService, ICheckService checkService)
		{
			StructuralModelBuilder = structuralModelBuilder;
			FemService = femService;
			FemResultsService = resultsService;
			CheckService = checkService;
		}

		/// <summary>
		/// Releases what the input holds. Each member is nulled after disposal, so a second call
		/// finds nothing left to release.
		/// </summary>
		protected static void Close(IServiceInputParam serviceInputData)
		{
			// If there is no input or no working directory, nothing is released, even members that
			// are set.
			if (serviceInputData == null ||
				serviceInputData.StructModelWorkingDirectory == null)
			{
				return;
			}

			if (serviceInputData.ProjectResultManager != null)
			{
				serviceInputData.ProjectResultManager.Dispose();
				serviceInputData.ProjectResultManager = null;
			}

			if (serviceInputData.ProjectResultManager != null)
			{
				serviceInputData.ProjectResultManager.Dispose();
				serviceInputData.ProjectResultManager = null;
			}

			if (serviceInputData.StructuralModel != null)
			{
				// The structural model is disposed after a write transaction is begun on its
				// container storage.
				serviceInputData.StructuralModel.ContainerStorage.BeginTransaction(CI.DataModel.TransactionType.Write);
				serviceInputData.StructuralModel.Dispose();
				serviceInputData.StructuralModel = null;
			}

			if (serviceInputData.CheckResultStorage != null)
			{
				serviceInputData.CheckResultStorage.Dispose();
				serviceInputData.CheckResultStorage = null;
			}
			if (serviceInputData.AnalysisModel != null)
			{
				// Solver files are deleted while the analysis model is still alive, before it is
				// disposed.
				serviceInputData.AnalysisModel.DeleteSolverFiles();
				serviceInputData.AnalysisModel.Dispose();
				serviceInputData.AnalysisModel = null;
			}
		}

		/// <summary>
		/// One critical combination per combination switched on in the editor, in the given order
		/// (Index is the position), named as the editor names it: each load case of the combination
		/// gets the factor its Multiply flags select from the load case of that type, preferring the
		/// one defined for the structure; a user combination (the editor writes its rows as
		/// UserLoadCases) takes the factors of its rows, gamma times psi (xi for permanent loads).
		/// </summary>
		public static IList<CombinationCritical> GetCriticalCombinations(CountryCode countryCode, CombinationStructure structure, IList<DataModel.Combination> combinations, IList<DataModel.LoadCase> loadCases)
		{
			var result = new List<CombinationCritical>();
			foreach (var combination in combinations.Where(c => c.IsCombinationUsed))
			{
				var critical = new CombinationCritical { Id = combination.Id, Index = result.Count, Name = combination.Name ?? combination.CombiInfo ?? combination.GetDefaulCombinationName(countryCode), CombinationFormula = combination.CombinationFormula, CombinationType = combination.CombinationType, LoadSituation = combination.LoadSituation ?? default, DeflectionDirection = combination.DeflectionDirection, Description = combination.Description, LoadCase = new List<LoadCaseCalc>() };
				if (combination.UserLoadCases != null)
				{
					critical.LoadCase.AddRange(combination.UserLoadCases.Select(u => new LoadCaseCalc { TypeOfLoadCase = u.TypeOfLoadCase, Coeff = u.Gamma * (u.TypeOfLoadCase.IsPermanent() ? u.ξ : u.Psi0) }));
					result.Add(critical);
					continue;
				}
				foreach (var item in combination.LoadCases)
				{
					var loadCase = loadCases.FirstOrDefault(c => c.TypeOfLoadCase == item.TypeOfLoadCase && (c.CombinationStructure & structure) != 0) ?? loadCases.FirstOrDefault(c => c.TypeOfLoadCase == item.TypeOfLoadCase);
					if (loadCase != null)
					{
						critical.LoadCase.Add(new LoadCaseCalc { TypeOfLoadCase = item.TypeOfLoadCase, Coeff = loadCase.Multiply(item.Multiply, combination, countryCode) });
					}
				}
				result.Add(critical);
			}
			return result;
		}

		// Protected implementation of Dispose pattern.
		protected virtual void Dispose(bool disposing)
		{
			// The flag makes repeated calls, from Dispose or the finalizer, do nothing. Overrides
			// should release their own resources and then call this.
			if (alreadyDisposed)
				return;

			alreadyDisposed = true;
		}

		#endregion Methods
	}
}
