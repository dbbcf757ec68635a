/*
 * Holds the finite-element state of one connection item: the calculation cases built from the
 * connection's active loads, one solver input (.nas) path per case, the main, stiffness, stability
 * and total analysis models, and the solver result manager. FullRegenerateCalcCases filters the
 * loads by the current analysis check, turns each into a ConnectionCalcCase (optionally rescaled
 * through a design-code bridge) and then derives the per-case paths; FullRegenerateResults builds
 * a buckling model from the main model. The models are shared and retargeted: readiness checks and
 * SetCalcCaseData move their Directory to a case folder, so the latest call decides which case
 * they point at. Initialize, run lazily by the ResultManagerFEM getter, creates the models, result
 * settings and result manager, and Dispose releases them. Because CreateNasPaths needs
 * AnalysisModel, Initialize has to run before the calc cases are regenerated, or no paths are
 * produced.
 */
namespace ConModeler.ConnectionPlugIn
{
  using AnalysisModel;
  using AnalysisModelCreator;
  using AnalysisModelCreatorConnection;
  using CI.Geometry2D;
  using CI.Geometry3D;
  using GALVENO.Results;
  using GALVENO.Results.Presenter;
  using CI.StructModel.Structure;
  using SyneLin.Connections.Data;
  using SyneLin.Connections.Model;
  using SyneLin.WsLibCssService;
  using PrideZa.ConnectionBasicTypes.SharedSettings;
  using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
  using PrideZa.Diagnostics;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Unity;

  /// <summary>
  /// Class containing all FEM information data of the ConItemFEM - it shouldn't be used by CoDduForm directly
  /// </summary>
  public class ConItemFEM : IConItemFEM, IDisposable
  {
    /// <summary>
    /// Name of file with solver results and input
    /// </summary>
    private const string SolverFileName = "SolverFile";

    /// <summary>
    /// Flag: Dispose has been executed
    /// </summary>
    private bool disposed;

    /// <summary>
    /// CalcCase dictionary, key is dictionaries = key: "FindElementsDataCase.Id"
    /// </summary>
    private Dictionary<int, ConnectionCalcCase> calcCases;

    /// <summary>
    /// model
    /// </summary>
    private IConItemModel conItemModel;

    /// <summary>
    /// NasPaths
    /// </summary>
    private IDictionary<int, string> nasPaths;

    /// <summary>
    /// AnalysisModel
    /// </summary>
    private IAnalysisModel analysisModel;

    /// <summary>
    /// AnalysisModelKx
    /// </summary>
    private IAnalysisModel analysisModelStiffness;

    /// <summary>
    /// analysis model stability
    /// </summary>
    private IAnalysisModel analysisModelStability;

    /// <summary>
    /// Set only through the AnalysisModelTotal property; in this class DeleteResultsTotal and
    /// Dispose act on it when it is present, and nothing here creates it.
    /// </summary>
    private IAnalysisModel analysisModelTotal;

    /// <summary>
    /// Manager of the FEM results - many are registred
    /// </summary>
    private ISolverResultManager resultManagerFEM;

    /// <summary>
    /// Results Data witch graphic setup and results on particular location
    /// </summary>
    private IResultsData resultData;

    /// <summary>
    /// structure member
    /// </summary>
    private IList<IMember2D> structMembers2D;


    /// <summary>
    /// One logger shared by every instance; all methods here write their debug and warning traces
    /// through it.
    /// </summary>
    private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("connectionchecks.conitemfem");

    /// <summary>
    /// Gets the result manager FEM.
    /// </summary>
    /// <value>
    /// The result manager FEM.
    /// </value>
    public ISolverResultManager ResultManagerFEM
    {
      // Lazy access: the first read while the field is null runs Initialize. That also replaces
      // AnalysisModel, AnalysisModelStiffness, ResultsData and NasPaths, so a first read after
      // cases were regenerated empties NasPaths.
      get
      {
        // The field is null again after Dispose, so a read after disposal re-initializes rather
        // than returning null.
        if (this.resultManagerFEM == null)
        {
          this.Initialize();
        }

        return this.resultManagerFEM;
      }

      private set
      {
        this.resultManagerFEM = value;
      }
    }

        /// <summary>
        /// Gets the results data.
        /// </summary>
        /// <value>
        /// The results data.
        /// </value>
        public IResultsData ResultsData
    {
      get
      {
        // Only Initialize assigns this field, so it is null until ResultManagerFEM has been read
        // or Initialize called.
        return this.resultData;
      }

      private set
      {
        this.resultData = value;
      }
    }

    /// <summary>
    /// Gets the load factor.
    /// </summary>
    /// <param name="analysisModel">The analysis model.</param>
    /// <returns>factor</returns>
    public double GetLoadFactor(IAnalysisModel analysisModel)
    {
      // ResultManagerFEM is read first on purpose: if it triggers Initialize, that is what makes
      // ResultsData non-null before its ResultsSettings is read on the next line.
      IGeneralResultsReader generalResultsReader = this.ResultManagerFEM.GetReader(TypeResults.LoadFactors);
      generalResultsReader.ResultSettings = this.ResultsData.ResultsSettings;
      return generalResultsReader.GetLoadFactor(analysisModel);
    }

    /// <summary>
    /// Gets the load factors.
    /// </summary>
    /// <param name="analysisModel">The analysis model.</param>
    /// <returns>factors.</returns>
    public IList<double> GetLoadFactors(IAnalysisModel analysisModel)
    {
      // Same order as GetLoadFactor: the manager read may initialize, which supplies ResultsData;
      // the reader is then asked for the list of factors rather than a single one.
      IGeneralResultsReader generalResultsReader = this.ResultManagerFEM.GetReader(GALVENO.Results.TypeResults.LoadFactors);
      generalResultsReader.ResultSettings = this.ResultsData.ResultsSettings;
      return generalResultsReader.GetLoadFactors(analysisModel);
    }

    /// <summary>
    /// Gets a value indicating whether results loaded.
    /// </summary>
    /// <value>
    /// <c>true</c> if all results are loaded; otherwise, <c>false</c>.
    /// </value>
    public bool ResultsLoaded { get; set; } = false;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConItemFEM" /> class.
    /// </summary>
    /// <param name="conItemModel">The structure model.</param>
    public ConItemFEM(IConItemModel conItemModel)
    {
      // NasPaths starts as an empty dictionary here, so methods that enumerate it do not need a
      // null check until something assigns null through the setter.
      this.ConItemModel = conItemModel;

      this.calcCases = new Dictionary<int, ConnectionCalcCase>();
      this.NasPaths = new Dictionary<int, string>();
    }

    /// <summary>
    /// Gets the load cases
    /// </summary>
    public Dictionary<int, ConnectionCalcCase> CalcCases
    {
      get
      {
        return this.calcCases;
      }
    }

    /// <summary>
    /// Gets  MemberTemplates.
    /// </summary>
    public IList<IMember2D> StructMembers2D
    {
      get
      {
        return this.structMembers2D;
      }

      set
      {
        this.structMembers2D = value;
      }
    }

    /// <summary>
    /// Gets or sets FEM NasPaths.
    /// </summary>
    public IDictionary<int, string> NasPaths
    {
      get
      {
        return this.nasPaths;
      }

      set
      {
        this.nasPaths = value;
      }
    }

    /// <summary>
    /// Gets or sets FEM model.
    /// </summary>
    public IAnalysisModel AnalysisModel
    {
      get
      {
        return this.analysisModel;
      }

      set
      {
        this.analysisModel = value;
      }
    }

    /// <summary>
    /// Gets or sets FEM with stability.
    /// </summary>
    public IAnalysisModel AnalysisModelStability
    {
      get
      {
        return this.analysisModelStability;
      }

      set
      {
        this.analysisModelStability = value;
      }
    }

    /// <summary>
    /// Gets or sets FEM with total capacity.
    /// </summary>
    public IAnalysisModel AnalysisModelTotal
    {
      get
      {
        return this.analysisModelTotal;
      }

      set
      {
        this.analysisModelTotal = value;
      }
    }

    /// <summary>
    /// Gets or sets FEM with stiffness
    /// </summary>
    public IAnalysisModel AnalysisModelStiffness
    {
      get
      {
        return this.analysisModelStiffness;
      }

      set
      {
        this.analysisModelStiffness = value;
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is stiffness evaluation.
    /// </summary>
    /// <returns>true if the Modell is for stiffness calculation</returns>
    public bool IsStiffnessEvaluation()
    {
      // Both conditions are required: the header must select the stiffness check and the advanced
      // module must be available; otherwise false. The three methods below follow the same pattern
      // for their own check types.
      return ConnItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStiffness && ConnEditorItemsTools.IsAdvancedModuleAvailable();
    }

    /// <summary>
    /// Gets a value indicating whether this instance is total capacity evaluation.
    /// </summary>
    /// <returns>true if the Modell is for total capacity calculation</returns>
    public bool IsTotalCapacityEvaluation()
    {
      return ConnItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eTotalCapacity && ConnEditorItemsTools.IsAdvancedModuleAvailable();
    }

    /// <summary>
    /// Gets a value indicating whether this instance is max capacity evaluation.
    /// </summary>
    /// <returns>bool</returns>
    public bool IsMaxCapacityEvaluation()
    {
      return ConnItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity && ConnEditorItemsTools.IsAdvancedModuleAvailable();
    }
    /// <summary>
    /// Gets a value indicating whether this instance is horizontal tying evaluation.
    /// </summary>
    /// <returns>bool</returns>
    public bool IsHorizontalTyinhEvaluation()
    {
      return ConnItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eHorizontalTying && ConnEditorItemsTools.IsAdvancedModuleAvailable();
    }

   

    /// <summary>
    /// Regenerate connection FEM
    /// </summary>
    public void FullRegenerateCalcCases()
    {
      // Rebuilds CalcCases from scratch and then recomputes NasPaths from the new set of case ids.
      ideaLogger.LogDebug("FullRegenerateCalcCases");

      this.CalcCases.Clear();
      IEnumerable<LoadEffectData> loadCases = null;
      // Max capacity is tested first, then horizontal tying; if neither holds (including when the
      // advanced module is unavailable) only active loads with the Common purpose are used.
      bool isHorizontalTyingCalc = IsHorizontalTyinhEvaluation();
      if (IsMaxCapacityEvaluation())
      {
        loadCases = this.ConnItemPersitence.DataWs.Loads.Values.Where(l => l.IsActive && l.Purpose == LoadEffectData.ePurpose.MaxCapacityCalculation);
      }
      else if(isHorizontalTyingCalc)
      {
              loadCases = this.ConnItemPersitence.DataWs.Loads.Values.Where(l => l.IsActive && l.Purpose == LoadEffectData.ePurpose.HorizontalTyingCalculation);
              
      }
      else {
        loadCases = this.ConnItemPersitence.DataWs.Loads.Values.Where(l => l.IsActive && l.Purpose == LoadEffectData.ePurpose.Common);
      }

      // With percentage loading the cases take their forces from ForcesPercentage and each segment
      // force is replaced by the value the code bridge computes for its beam; otherwise they take
      // the plain Forces.
      if (this.ConnItemPersitence.DataWs.HeaderData.PercentageLoad)
      {
        // One bridge is created per regeneration and reused for every load case and segment.
        ICodeBridge factor = this.CreateCodeBridge();

        //// create percentage calc-cases
        foreach (var loadcase in loadCases)
        {
          // Null results are skipped. Keys are the load ids, and Dictionary.Add throws
          // ArgumentException if two loads share an id.
          ConnectionCalcCase c = loadcase.ToCM(this.ConItemModel.ConnectionModel, this.ConnItemPersitence.DataWs.ForcesPercentage);
          if (c != null)
          {
            foreach (var pair in c.ForcesOnSegments)
            {
              // Segments whose BeamSegmentId is not a beam of the connection model keep their
              // original force values.
              if (ConnectionModel.Beams.TryGetValue(pair.BeamSegmentId, out IConnectedBeam beam))
              {
                var percentaged = AnalysisModelCreatorOperations.CalculatePercentage(pair, beam, factor);
                // All six components are overwritten in place on the segment object held by the
                // case, so the case itself carries the converted forces.
                pair.N = percentaged.N;
                pair.Qy = percentaged.Qy;
                pair.Qz = percentaged.Qz;
                pair.Mx = percentaged.Mx;
                pair.My = percentaged.My;
                pair.Mz = percentaged.Mz;
              }
            }

            this.CalcCases.Add(loadcase.Id, c);
          }
        }
      }
      else
      {
        //// create calc-cases
        foreach (var loadcase in loadCases)
        {
          ConnectionCalcCase c = loadcase.ToCM(this.ConItemModel.ConnectionModel, this.ConnItemPersitence.DataWs.Forces);
          if (c != null)
          {
            this.CalcCases.Add(loadcase.Id, c);
          }
        }
      }

      // iterate through all load cases and create it's paths 
      this.CreateNasPaths();
    }

    /// <summary>
    /// For each beam of the connection model, converts a unit force set (N, Qy, Qz, My and Mz of 1;
    /// Mx left at its default) through the code bridge. Negative results are clamped to 0 and Mx is
    /// reported as 0, so a converted N of -5 becomes 0 while an My of 12.5 stays 12.5. The result
    /// holds one entry per beam, in the model's enumeration order.
    /// </summary>
    public List<InternalForcesData> CalcResistances()
    {
      List<InternalForcesData> result = new List<InternalForcesData>();
      ICodeBridge factor = this.CreateCodeBridge();
      foreach (var item in this.ConItemModel.ConnectionModel.Beams)
      {
        var percentaged = AnalysisModelCreatorOperations.CalculatePercentage(
              new SyneLin.Connections.Data.InternalForceOnSegmentData() {N = 1, Qy = 1, Qz=1, My=1, Mz=1},
              item.Value,
              factor);

        
        var force = new InternalForcesData()
        {
          N = Math.Max(0, percentaged.N),
          Vy = Math.Max(0, percentaged.Qy),
          Vz = Math.Max(0, percentaged.Qz),
          Mx = 0,
          My = Math.Max(0, percentaged.My),
          Mz = Math.Max(0, percentaged.Mz),
          BeamId = item.Value.Id,
        };

        result.Add(force);
      }
      return result;
    }

    /// <summary>
    /// Gets the capacity my.
    /// </summary>
    /// <returns>value</returns>
    public double GetCapacityDesignPropertyMy()
    {
      // Uses the first non-bearing member; returns 0 when none exists.
      return this.GetCapacityDesignPropertyMy(this.GetAnalysedMember());
    }

    /// <summary>
    /// Gets the analysed member.
    /// </summary>
    /// <returns>member</returns>
    public IConnectedBeam GetAnalysedMember()
    {
      // Returns the first beam, in the dictionary's enumeration order, whose IsBearingMember is
      // false; with no beams, or only bearing ones, the result is null.
      foreach (var beam in this.ConnectionModel.Beams)
      {
        if (!beam.Value.IsBearingMember)
        {
          return beam.Value;
        }
      }

      return null;
    }

    /// <summary>
    /// Removes solver result folders and clears the in-memory model data. If the result manager was
    /// never created, only a warning is logged before the total-capacity step.
    /// </summary>
    public void DeleteResults()
    {
      ideaLogger.LogDebug($"Deleting results.");

      if (this.resultManagerFEM == null)
      {
        ideaLogger.LogWarning($"DeleteResults() resultManagerFEM not set");
      }
      else
      {
        // Each stored path is a .nas file, so its parent directory is the case folder handed to
        // the manager.
        foreach (var path in this.NasPaths)
        {
          this.resultManagerFEM.DeleteResults(System.IO.Path.GetDirectoryName(path.Value));
        }

        this.AnalysisModel?.Clear();

        // The stiffness step also removes the two capacity-limit result sets; both are tied to the
        // stiffness model being present.
        if (this.AnalysisModelStiffness != null)
        {
          foreach (var path in ConnectionEditorAnalysis.GetNasPathStiffness(this.NasPaths, SolverFileName))
          {
            this.resultManagerFEM.DeleteResults(System.IO.Path.GetDirectoryName(path.Value));
          }

          this.AnalysisModelStiffness.Clear();
          this.DeleteResultsCapacity(ConnectionEditorAnalysis.CapacityLimit.Capacity05);
          this.DeleteResultsCapacity(ConnectionEditorAnalysis.CapacityLimit.Capacity15);
        }

        if (this.AnalysisModelStability != null)
        {
          foreach (var path in ConnectionEditorAnalysis.GetNasPathStability(this.NasPaths, SolverFileName))
          {
            this.resultManagerFEM.DeleteResults(System.IO.Path.GetDirectoryName(path.Value));
          }

          // The stability model keeps its structure; only its maps are cleared, whereas the main
          // and stiffness models are cleared fully.
          this.AnalysisModelStability.ClearMaps();
        }
      }

      // Runs even when the result manager is missing, and does its own check on
      // AnalysisModelTotal.
      this.DeleteResultsTotal();
    }

    #region properties
    /// <summary>
    /// Gets ConnectionItemPersitence.
    /// </summary>
    public IConnItemPersitence ConnItemPersitence
    {
      // Reached through ConItemModel, so it reflects whatever persistence object the model
      // currently holds.
      get { return this.ConItemModel.ConnItemPersitence; }
    }

    /// <summary>
    /// Gets or sets the structure model.
    /// </summary>
    public IConItemModel ConItemModel
    {
      get
      {
        return this.conItemModel;
      }

      private set
      {
        this.conItemModel = value;
      }
    }

    private IConnectionModel ConnectionModel
    {
      get { return this.ConItemModel.ConnectionModel; }
    }

    /// <summary>
    /// Builds a case named "CD" with the given id. If an analysed member exists, it carries a
    /// single segment force on that member at Position 1, with My equal to its capacity design
    /// moment; otherwise ForcesOnSegments stays empty.
    /// </summary>
    private ConnectionCalcCase CreateMaxCapacityCase(int lcId)
    {
      ConnectionCalcCase ret = new ConnectionCalcCase();
      ret.Name = "CD";
      ret.Model = ConnectionModel;
      ret.Id = lcId;


      IConnectedBeam beam = GetAnalysedMember();
      if (beam != null)
      {
        InternalForceOnSegmentData forces = new InternalForceOnSegmentData();
        forces.BeamSegmentId = beam.Id;
        forces.My = this.GetCapacityDesignPropertyMy(beam);
        forces.Position = 1;
        ret.ForcesOnSegments.Add(forces);
      }

      return ret;
    }

    /// <summary>
    /// Get the MyDesign propery for AISC design
    /// </summary>
    /// <param name="beam">Analysed beam</param>
    /// <returns>Double - MyDesign</returns>
    private double GetCapacityDesignPropertyMy(IConnectedBeam beam)
    {
      // A null beam gives 0. Otherwise My = Mpl(beam, 4) × 1 × the bridge's capacity coefficient;
      // for example, Mpl 200 with a coefficient of 1.1 gives 220.
      double resMy = 0;
      if (beam != null)
      {
        double factor = 1d;

        resMy = AnalysisModelCreatorOperations.Mpl(beam, 4);
        resMy = resMy * factor;
        var codeBridge = this.CreateCodeBridge();
        // The first dissipative zone that contains the beam supplies the settings; with no zone,
        // or a setting of another type, null is passed to the coefficient.
        var zone = this.ConnectionModel.DissipativeZones.Values.FirstOrDefault(dz => dz.DissipativeParts.Contains(beam));

        DissipativeZoneSetting zoneSettings = null;
        var zoneSetting = zone?.Setting as DissipativeZoneSetting;
        if (zoneSetting != null)
        {
          zoneSettings = zoneSetting;
        }

        // The material is taken from the first component of the beam's cross-section only.
        var coeff = codeBridge.CapacityCoefficient(beam.CrossSection.Components.Items[0].Material, true, zoneSettings);
        resMy *= coeff;
      }

      return resMy;
    }

    /// <summary>
    /// Creates the ICodeBridge based on the FEM project code
    /// </summary>
    /// <returns>ICodeBridge</returns>
    private ICodeBridge CreateCodeBridge()
    {
      // Any design code not listed here falls through to the EN bridge. Every branch takes its
      // code's steel settings from the connection editor's container.
      var steelSettings = this.ConnItemPersitence.Owner.Container.Resolve<ISteelSettingsProvider>();
      if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.Australia)
      {
        return new CodeBridgeAUS(steelSettings.Get<SteelAUS>());
      }
      else if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.Canada)
      {
        return new CodeBridgeCAN(steelSettings.Get<SteelCAN>());
      }
      else if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.USA)
      {
        // The US bridge is the only one that also receives the code edition from the header data.
        return new CodeBridgeAISC(steelSettings.Get<SteelUS>(), this.ConnItemPersitence.DataWs.HeaderData.CodeEditionData);
      }
      else if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.Russia)
      {
        return new CodeBridgeRUS(steelSettings.Get<SteelRU>());
      }
      else if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.China)
      {
        return new CodeBridgeCHN(steelSettings.Get<SteelCHN>());
      }
      else if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.India)
      {
        return new CodeBridgeIND(steelSettings.Get<SteelIND>());
      }
      else if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.HongKong)
      {
        return new CodeBridgeHKG(steelSettings.Get<SteelHKG>());
      }
      else
      {
        // The EN fallback is told whether a horizontal-tying check is active, so its result also
        // depends on the advanced module being available.
        return new CodeBridgeEN(steelSettings.Get<SteelEN>(), this.IsHorizontalTyinhEvaluation());
      }
    }

    /// <summary>
    /// create source paths for the models and check failure on those paths
    /// </summary>
    private void CreateNasPaths()
    {
      ideaLogger.LogDebug("CreateNasPaths");

      // If any prerequisite is missing, most often AnalysisModel before Initialize, the method
      // does nothing and the old paths are left in place.
      if (this.nasPaths != null &&
          this.ConnItemPersitence != null &&
          this.CalcCases != null &&
          this.analysisModel != null)
      {
        this.nasPaths.Clear();

        // iterate through all load cases and create it's paths 
        foreach (var kvp in this.CalcCases)
        {
          // Each case gets the folder ProjectPathRoot/Archiv/ConnectionID/caseId, which is
          // assigned to the shared model before its input file name is read. After the loop the
          // model's Directory points at the last case's folder.
          this.analysisModel.Directory = System.IO.Path.Combine(
            this.ConnItemPersitence.ProjectPathRoot,
            "Archiv",
            this.ConnItemPersitence.ConnectionID.ToString(),
            kvp.Key.ToString());

          string solverInputFile;
          solverInputFile = this.analysisModel.NameSolverInputFileNoExt + ".nas";

          // Keys match the CalcCases keys, so NasPaths holds exactly one entry per case.
          this.nasPaths.Add(kvp.Key, solverInputFile);
        }
      }
    }

    /// <summary>
    /// Standard dispose pattern: managed resources are released, and finalization is suppressed
    /// because there is nothing left to clean up.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      ideaLogger.LogDebug("Dispose");

      // The flag makes repeated calls do nothing apart from the debug log.
      if (!this.disposed)
      {
        if (disposing)
        {
          if (this.AnalysisModel != null)
          {
            // Each model is disposed and then set to null, so the null checks elsewhere treat it
            // as absent afterwards.
            this.AnalysisModel.Dispose();
            this.AnalysisModel = null;
          }

          if (this.AnalysisModelStiffness != null)
          {
            this.AnalysisModelStiffness.Dispose();
            this.AnalysisModelStiffness = null;
          }

          if (this.AnalysisModelTotal != null)
          {
            this.AnalysisModelTotal.Dispose();
            this.AnalysisModelTotal = null;
          }

          if (this.AnalysisModelStability != null)
          {
            this.AnalysisModelStability.Dispose();
            this.AnalysisModelStability = null;
          }

          if (this.resultManagerFEM != null)
          {
            // Setting the manager to null means a later read of ResultManagerFEM runs Initialize
            // again.
            this.ResultManagerFEM.Dispose();
            this.ResultManagerFEM = null;
          }
        }

        this.disposed = true;
      }
    }
    #endregion

    /// <summary>
    /// Deletes the results buckling.
    /// </summary>
    public void DeleteResultsBuckling()
    {
      // Without a stability model nothing is deleted. Otherwise the result folders for each
      // stability path are removed and the model's maps are cleared, as in DeleteResults.
      if (this.AnalysisModelStability != null)
      {
        ideaLogger.LogDebug("DeleteResultsBuckling");
        foreach (var path in ConnectionEditorAnalysis.GetNasPathStability(this.NasPaths, SolverFileName))
        {
          this.resultManagerFEM.DeleteResults(System.IO.Path.GetDirectoryName(path.Value));
        }

        this.AnalysisModelStability.ClearMaps();
      }
    }

    /// <summary>
    /// Deletes the results total.
    /// </summary>
    public void DeleteResultsTotal()
    {
      // Acts only when a total-capacity model exists: removes its result folders and then clears
      // the model.
      if (this.AnalysisModelTotal != null)
      {
        ideaLogger.LogDebug("DeleteResultsTotal");
        foreach (var path in ConnectionEditorAnalysis.GetNasPathTotal(this.NasPaths, SolverFileName))
        {
          this.resultManagerFEM.DeleteResults(System.IO.Path.GetDirectoryName(path.Value));
        }

        this.AnalysisModelTotal.Clear();
      }
    }

    /// <summary>
    /// Deletes the results capacity.
    /// </summary>
    public void DeleteResultsCapacity(ConnectionEditorAnalysis.CapacityLimit capacityLimit)
    {
      // Depends on AnalysisModel rather than a capacity model, and removes only the result folders
      // for the given limit, leaving all models unchanged.
      if (this.AnalysisModel != null)
      {
        ideaLogger.LogDebug("DeleteResultsCapacity");

        foreach (var path in ConnectionEditorAnalysis.GetNasPathCapacity(this.NasPaths, SolverFileName, capacityLimit))
        {
          this.resultManagerFEM.DeleteResults(System.IO.Path.GetDirectoryName(path.Value));
        }
      }
    }

    /// <summary>
    /// Initializes the FEM
    /// </summary>
    public void Initialize()
    {
      // Can run more than once; any existing main or stiffness model only triggers a warning
      // before being replaced.
      ideaLogger.LogDebug("Initialize");

      if (this.AnalysisModel != null)
      {
        ideaLogger.LogWarning($"AnalysisModel is not disposed");
      }
      if (this.AnalysisModelStiffness != null)
      {
        ideaLogger.LogWarning($"AnalysisModelStiffness is not disposed");
      }

      // The main and stiffness models share the connection's Archiv folder; the stiffness model is
      // told to use its own "AnalysisModelStiffness.dbs" file.
      string path = System.IO.Path.Combine(this.ConnItemPersitence.ProjectPathRoot, "Archiv", this.ConnItemPersitence.ConnectionID.ToString());
      this.AnalysisModel = AnalysisModelK2.GetInstance(path);
      this.AnalysisModelStiffness = AnalysisModelK2.GetInstance(
        System.IO.Path.Combine(this.ConnItemPersitence.ProjectPathRoot, "Archiv", this.ConnItemPersitence.ConnectionID.ToString()),
        "AnalysisModelStiffness.dbs");

      // Default display: strains on the XFEM mesh, sheet view, middle location, vertical
      // internal-force direction, actual forces and an undeformed mesh.
      IResultsSettings resultsSettings = new ResultsSettings();
      resultsSettings.TypeResults = TypeResults.StrainsOnXfem;

      resultsSettings.ResultsSettingsGlobal = new ResultsSettingsGlobal();
      resultsSettings.ResultsSettingsGlobal.Type2DScene3DScene = Type2DScene3DScene.ScheetView;
      resultsSettings.ResultsSettingsGlobal.Location = Results2DLocation.Middle;
      resultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = InternalForceDirection.Vertical;
      resultsSettings.ResultsSettingsGlobal.TypeForces = TypeForces.Actual;
      resultsSettings.ResultsSettingsGlobal.MeshDeformed = false;

      this.resultData = new ResultsData(resultsSettings);
      // Any paths built earlier are discarded here, so FullRegenerateCalcCases has to run after
      // Initialize to fill them again.
      this.NasPaths = new Dictionary<int, string>();

      this.ResultManagerFEM = new SolverResultManager();

      // A single K2Results instance is registered for all thirteen result types, so every reader
      // the manager hands out works on the same result source.
      K2Results results = new K2Results();

      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.StrainsOnNode, results);
      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.StrainsOnXfem, results);
      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.StressesOnNode, results);
      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.StressesOnXfem, results);
      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.InternalForces, results);
      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.Displacements, results);
      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.BucklingFactors, results);
      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.ReactionsOnNode, results);
      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.ReactionsOnXFem, results);
      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.LoadFactors, results);
      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.ModalAnalysisFactors, results);
      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.MaterialUtilization, results);
      this.ResultManagerFEM.RegistreResultsLocation(TypeResults.WeldForces, results);

      var stressConvertor = new global::CI.Common.UnitConverters.StressConverter();
      // The active result property starts as equivalent stress, using a stress unit converter and
      // a graph shown in both positive and negative directions.
      this.resultData.ResultsSettings.ActResultsProp = new ResultsProperty(
        ConModeler.Properties.Resources.EquivalentStress,
        ConModeler.Properties.Resources.EquivalentStress,
        1,
        stressConvertor,
        1f,
        GraphDirection.PositiveNegative);
    }

    /// <summary>
    /// Regenerates the FEM results
    /// </summary>
    public void FullRegenerateResults()
    {
      // Does nothing unless a main model exists and already has at least one node.
      if (this.AnalysisModel != null && this.AnalysisModel.Nodes.Any<IPoint3D>())
      {
        ideaLogger.LogDebug("FullRegenerateResults - model exists");

        this.AnalysisModel.AnalysisType = SolverAnalysisType.FEM;

        var cad = new ConnectionAnalysisDispatch();
        // The created 2D structure members are kept in StructMembers2D for later use.
        this.structMembers2D = cad.GetCreatedStructMembers(this.ConnectionModel, this.AnalysisModel);


        // A new buckling model is built on each call: it references the main model, drops
        // nonlinearity and has spring stiffness set from the connection model.
        this.AnalysisModelStability = new AnalysisModelK2();
        this.AnalysisModelStability.AddReferencies(this.AnalysisModel);
        this.AnalysisModelStability.RemoveNonlinearity();
        this.AnalysisModelStability.AnalysisType = SolverAnalysisType.BucklingAnalysis;

        cad.SetSpringStiffness(this.ConnectionModel, this.analysisModelStability);
      }
      else
      {
        ideaLogger.LogDebug("FullRegenerateResults - no analysis model exists");
      }
    }

    #region get methodes
    /// <summary>
    /// Gets the load case bu Id
    /// </summary>
    /// <param name="lcid">Id</param>
    /// <returns>load case</returns>
    public ConnectionCalcCase GetLoadCase(int lcid)
    {
      // Returns null for an unknown id.
      ConnectionCalcCase findElementsDataCase = null;

      if (this.CalcCases.TryGetValue(lcid, out findElementsDataCase))
      {
        return findElementsDataCase;
      }

      return null;
    }

    /// <summary>
    /// Gets the load case name
    /// </summary>
    /// <param name="lcid">Id of loadcase</param>
    /// <returns>name</returns>
    public string GetLcname(int lcid)
    {
      // Returns an empty string when the id is unknown.
      ConnectionCalcCase csb = this.GetLoadCase(lcid);
      if (csb != null)
      {
        return csb.Name;
      }
      else
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Gets the data for input combo
    /// </summary>
    /// <param name="setup">Actual setup</param>
    /// <returns>Dictionary of data</returns>
    public IDictionary<int, ConnectionCalcCase> GetCalcCases(CheckSetupData setup)
    {
      // The fatigue check yields at most two cases; other checks yield either all cases or only
      // the current one.
      IDictionary<int, ConnectionCalcCase> retVal = new Dictionary<int, ConnectionCalcCase>();

      if (this.ConnItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFatigue)
      {
        // The first case in enumeration order is always included when CalcCases is not empty.
        var startCase = this.CalcCases.FirstOrDefault();
        if (startCase.Value != null)
        {
          retVal.Add(startCase.Key, startCase.Value);
        }

        // Example for ids 3, 7, 9 in that order: a null setup or Min gives {3, 9};
        // ActualIdLoadCase 7 gives {3, 7}; ActualIdLoadCase 3 or an unknown id gives {3, 9},
        // because the last case is added whenever one entry or fewer has been collected.
        if (setup == null || setup.CurrentExtremCaseItemData == (int)EditorPropertyEnums.eExtremities_CaseItem.Min)
        {
          var lastValue = this.CalcCases.LastOrDefault();
          if (!retVal.ContainsKey(lastValue.Key))
          {
            retVal.Add(lastValue.Key, lastValue.Value);
          }
        }
        else
        {
          ConnectionCalcCase data;
          if (this.CalcCases.TryGetValue(setup.ActualIdLoadCase, out data))
          {
            if (!retVal.ContainsKey(setup.ActualIdLoadCase))
            {
              retVal.Add(setup.ActualIdLoadCase, data);
            }
          }

          if (retVal.Count <= 1)
          {
            var lastValue = this.CalcCases.LastOrDefault();
            if (!retVal.ContainsKey(lastValue.Key))
            {
              retVal.Add(lastValue.Key, lastValue.Value);
            }
          }
        }
      }
      else
      {
        // A null setup or the Min setting returns every case, inserted in ascending id order so it
        // can be listed sorted.
        if (setup == null || setup.CurrentExtremCaseItemData == (int)EditorPropertyEnums.eExtremities_CaseItem.Min)
        {
          SortedDictionary<int, ConnectionCalcCase> sortedDict = new SortedDictionary<int, ConnectionCalcCase>();
          // sort all by id
          foreach (var kvp in this.CalcCases)
          {
            sortedDict.Add(kvp.Key, kvp.Value);
          }

          foreach (var kvp in sortedDict)
          {
            retVal.Add(kvp.Key, kvp.Value);
          }
        }
        else
        {
          ConnectionCalcCase data;

          // Otherwise only the current case is returned, or an empty dictionary if its id is
          // unknown.
          if (this.CalcCases.TryGetValue(setup.ActualIdLoadCase, out data))
          {
            retVal.Add(setup.ActualIdLoadCase, data);
          }
        }
      }

      ideaLogger.LogDebug($"GetCalcCases - {retVal.Count}");

      return retVal;
    }

    /// <summary>
    /// Returns true if buckling analysis results are ready in all actual NasPaths.
    /// </summary>
    /// <returns>value</returns>
    public bool BucklingAnalysisResultsReadyAll()
    {
      bool ret = false;
      if (this.AnalysisModelStability != null)
      {
        // Each stability path is visited in turn by moving the stability model's Directory to it
        // and asking for solver status; the model is left pointing at the last folder.
        var nasPaths = ConnectionEditorAnalysis.GetNasPathStability(this.NasPaths, this.AnalysisModelStability.FileNameNoExt);
        int cnt = 0;
        foreach (KeyValuePair<int, string> kvp2 in nasPaths)
        {
          this.AnalysisModelStability.Directory = System.IO.Path.GetDirectoryName(kvp2.Value);
          ISolverStatus resultStatus;
          if (this.AnalysisModelStability.SolverStatus(out resultStatus))
          {
            cnt++; // CONCURENT CAN INTERFERE !!!
          }
        }

        // The count is compared with the size of NasPaths, so with an empty NasPaths and a
        // stability model present the result is true.
        ret = cnt == this.NasPaths.Count;
      }

      ideaLogger.LogDebug($"BucklingAnalysisResultsReadyAll {ret}");
      return ret;
    }

    /// <summary>
    /// Returns true if buckling analysis results are ready.
    /// </summary>
    /// <param name="actualIdLoadCase">Load case Id</param>
    /// <returns>value</returns>
    public bool BucklingAnalysisResultsReady(int actualIdLoadCase)
    {
      bool ret = false;
      string lcDir;
      // False if there is no stability model or the case id has no stability path; in the second
      // case the model's Directory is left unchanged.
      if (this.AnalysisModelStability != null &&
          ConnectionEditorAnalysis.GetNasPathStability(this.NasPaths, this.AnalysisModelStability.FileNameNoExt).TryGetValue(actualIdLoadCase, out lcDir))
      {
        this.AnalysisModelStability.Directory = System.IO.Path.GetDirectoryName(lcDir);
        ISolverStatus resultStatus;
        if (this.AnalysisModelStability.SolverStatus(out resultStatus))
        {
          ret = true;
        }
      }

      ideaLogger.LogDebug($"BucklingAnalysisResultsReady lcId = '{actualIdLoadCase}' {ret}");
      return ret;
    }

    /// <summary>
    /// Returns true if analysis results are in folder.
    /// </summary>
    /// <param name="actualIdLoadCase">Load case Id</param>
    /// <returns>value</returns>
    public bool AnalysisResultsReady(int actualIdLoadCase)
    {
      bool ret = false;
      string lcDir;
      // An unknown id returns false without touching the model. A known id moves
      // AnalysisModel.Directory to that case folder, and the model stays there after the check.
      if (this.NasPaths.TryGetValue(actualIdLoadCase, out lcDir))
      {
        this.AnalysisModel.Directory = System.IO.Path.GetDirectoryName(lcDir);
        ISolverStatus resultStatus;
        if (this.AnalysisModel.SolverStatus(out resultStatus))
        {
          ret = true;
        }
      }

      ideaLogger.LogDebug($"BucklingAnalysisResultsReady lcId = '{actualIdLoadCase}' {ret}");
      return ret;
    }

    /// <summary>
    /// Returns true if analysis results are in folder and pass err.is code equal to 4 (singular matrix stiffness factor K).
    /// </summary>
    /// <param name="actualIdLoadCase">Load case Id</param>
    /// <returns>value</returns>
    public bool AnalysisResultsSingularity(int actualIdLoadCase)
    {
      bool ret = false;
      string lcDir;
      // True only when the solver status can be read and it reports a stop caused by a singular
      // stiffness matrix; any other stop reason, or no status, gives false.
      if (this.NasPaths.TryGetValue(actualIdLoadCase, out lcDir))
      {
        this.AnalysisModel.Directory = System.IO.Path.GetDirectoryName(lcDir);
        ISolverStatus resultStatus;
        if (this.AnalysisModel.SolverStatus(out resultStatus))
        {
          // Error code 4 : Singularity of stiffness matrix [K] (see AnalysisModel_Archive.err file in ArchivDir)
          ret = resultStatus.StopReason == StopReasonType.SingularMatrix;
        }
      }

      ideaLogger.LogDebug($"AnalysisResultsSingularity lcId = '{actualIdLoadCase}' {ret}");

      return ret;
    }

    /// <summary>
    /// Returns true if analysis results are ready in all actual NasPaths.
    /// </summary>
    /// <returns>value</returns>
    public bool AnalysisResultsReadyAll()
    {
      bool ret = false;
      int cnt = 0;
      // Moves the shared model through every case folder and ends on the last one. With no paths
      // the count 0 equals 0 and the result is true; otherwise AnalysisModel has to exist.
      foreach (KeyValuePair<int, string> kvp2 in this.NasPaths)
      {
        this.AnalysisModel.Directory = System.IO.Path.GetDirectoryName(kvp2.Value);
        ISolverStatus resultStatus;
        if (this.AnalysisModel.SolverStatus(out resultStatus))
        {
          cnt++; // CONCURENT CAN INTERFERE !!!
        }
      }

      ret = cnt == this.NasPaths.Count;

      ideaLogger.LogDebug($"AnalysisResultsReadyAll {ret}");

      return ret;
    }

    /// <summary>
    /// Sets actual folder of model
    /// </summary>
    /// <param name="actualIdLoadCase">Actual load case</param>
    public void SetCalcCaseData(int actualIdLoadCase)
    {
      string path = string.Empty;
      // Points the main model at the case's folder. An unknown id leaves the current folder in
      // place, as does a missing stability path for the stability model below.
      if (this.NasPaths.TryGetValue(actualIdLoadCase, out path))
      {
        this.AnalysisModel.Directory = System.IO.Path.GetDirectoryName(path);
      }

      if (this.analysisModelStability != null)
      {
        string pathStability = string.Empty;
        // The stability path is derived from NasPaths and the main model's file name, and only its
        // directory is applied to the stability model.
        if (ConnectionEditorAnalysis.GetNasPathStability(this.NasPaths, this.analysisModel.FileNameNoExt).TryGetValue(actualIdLoadCase, out pathStability))
        {
          this.analysisModelStability.Directory = System.IO.Path.GetDirectoryName(pathStability);
        }
      }
    }
    #endregion
  }
}
