using GALVENO.Results;
using GALVENO.Results.Presenter;
using AnalysisModel;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using ConModeler.ConnectionPlugIn.Service.Gallery;
using ConModeler.ConnectionPlugIn.Service.PDesign;
using ConModeler.ConnectionPlugIn.Service.Tools;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Topology;
using SyneLin.ConnectionService;
using SyneLin.PictureGallery;
using SyneLin.Templates;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using PrideZa.AppLicManCS;
using PrideZa.ConnectionChecks.CBFEM;
using PrideZa.Diagnostics;
using CI.K2Solver;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using ConModeler.ConnectionPlugIn.Service;
using CI.Common;
using CI.StructModel.Libraries.CrossSection;
using GALVENO.Services.Steel.FireDesign;
using ConModeler.ConnectionPlugIn.Service.CostEstimation;
using ConModeler.ConnectionPlugIn.DataContract;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Items which contain calculated data of connection.
  /// </summary>
  public partial class ConnEditorItem : IConnEditorItem, IDisposable, IConnectionEditorContext, IConnectionDataRepository
  {
    #region private data
    /// <summary>
    /// Local taskTable ids
    /// </summary>
    private enum TaskIdent
    {
        /// <summary>
        /// Each value equals its TaskTable counterpart, so a decoded task id matches the switch in
        /// Write. Keep these equal if TaskTable changes.
        /// </summary>
        Geometry = TaskTable.TaskIdent.Geometry,
        Loads = TaskTable.TaskIdent.Loads,
        Design = TaskTable.TaskIdent.Design,
        Check = TaskTable.TaskIdent.Check,
        Report = TaskTable.TaskIdent.Report,
        AnalysisSetup = TaskTable.TaskIdent.AnalysisSetup,
        Parameters = TaskTable.TaskIdent.Parameters
    }

    /// <summary>
    /// Flag of IsDispose
    /// </summary>
    private bool disposed = false;

    /// <summary>
    /// WsCallBack
    /// </summary>
    private readonly IWsCallback wsCallBack;

    /// <summary>
    /// IConItemPersitence
    /// </summary>
    private IConnItemPersitence connItemPersitence;

    /// <summary>
    /// IConItemModel
    /// </summary>
    private IConItemModel conItemModel;

    /// <summary>
    /// ScriptContext
    /// </summary>
    private IScriptExecutionContext scriptContext;

    /// <summary>
    /// IConItemFEM
    /// </summary>
    private IConItemFEM conItemFEM;

    /// <summary>
    /// IConItemWeldPresentation
    /// </summary>
    private IConItemWeldPresentation conItemWeldPresentation;

    /// <summary>
    /// IPictureGalleryController
    /// </summary>
    private IPictureGalleryController galleryController = null;

    /// <summary>
    /// IConFemSolverService
    /// </summary>
    private IConFemSolverService solverService = null;

    /// <summary>
    /// IConItemChecks
    /// </summary>
    private Lazy<IConItemChecks> lazyChecks;

    /// <summary>
    /// CheckResultsData
    /// </summary>
    private CheckResultsData connectionCheckResults = null; // no data at first

    /// <summary>
    /// TelemetryReporter
    /// </summary>
    private IProjItemTelemetryReporter TelemetryReporter { get; set; }

    /// <summary>
    /// eSelectedPresentation
    /// </summary>
    private eSelectedPresentation selectedPresentation = eSelectedPresentation.BuildInPresentation;

    /// <summary>
    /// eResultNodesElements
    /// </summary>
    private eResultNodesElements valuesNodes = eResultNodesElements.OnNodes;

    #endregion // private data

    #region properties
    /// <summary>
    /// Gets or sets Ratio of check value to color representation. Check value needs to be multiplied by the ratio, otherwise 1.00 corresponds to middle of the rainbow
    /// </summary>
    private const double CheckValRatio = 100.0;

    /// <summary>
    /// ConnectionID
    /// </summary>
    public Guid ConnectionID => this.ConnItemPersitence.ConnectionID;

    /// <summary>
    /// Is module refresh executed
    /// </summary>
    public bool CanRefresh { get; set; }

    /// <summary>
    /// WsCallBack
    /// </summary>
    public IWsCallback WsCallBack => wsCallBack;

    /// <summary>
    /// The lastly selected item in the Tree
    /// </summary>
    private Guid lastSelectedTMTreeItemID = Guid.Empty;

    /// <summary>
    /// ConnectionOperations
    /// </summary>
    public IConnectionOperations ConnectionOperations => this.ConItemModel.ConnectionOperations;

    /// <summary>
    /// ConnectionDataContract
    /// </summary>
    public ConnectionDataContract DataWs => this.ConnItemPersitence.DataWs;

    /// <summary>
    /// IConnectionModel
    /// </summary>
    public IConnectionModel ConnectionModel => this.ConItemModel.ConnectionModel;

    /// <summary>
    /// Indicates that calc model does not contain geometry and unable instal calc cases or other specific data
    /// </summary>
    private bool myCanZoomAll = true;

    public IParametersService Parameters { get; }

    /// <summary>
    /// Dictionary for nasPaths
    /// </summary>
    public IDictionary<int, string> NasPaths
    {
      get
      {
        return this.ConItemFEM.NasPaths;
      }

      set
      {
        // The setter replaces the dictionary held by ConItemFEM.
        this.ConItemFEM.NasPaths = value;
      }
    }

    /// <summary>
    /// IConFemSolverService createSolverService
    /// </summary>
    public IConFemSolverService SolverService
    {
      get
      {
        return solverService;
      }
      set
      {
        solverService = value;
      }
    }

    /// <summary>
    /// CalcCases
    /// </summary>
    public Dictionary<int, ConnectionCalcCase> CalcCases
    {
      get
      {
        return this.ConItemFEM.CalcCases;
      }
    }


    /// <summary>
    /// Gets the owner of the item as constructor parameter
    /// </summary>
    public IConnEditorItemOwner Owner
    {
      get
      {
        return this.ConnItemPersitence.Owner;
      }
    }

    /// <summary>
    /// The owner's container, which the item's services are resolved from
    /// </summary>
    public IUnityContainer Container => this.ConnItemPersitence.Container;

    /// <summary>
    /// The item is the context of the connection it edits
    /// </summary>
    public IConnectionEditorContext ActualContext => this;

    /// <summary>
    /// Gets analysis model for this plastic analysis
    /// </summary>
    public IAnalysisModel AnalysisModel
    {
      get
      {
        return this.ConItemFEM.AnalysisModel;
      }
      set
      {
        this.ConItemFEM.AnalysisModel = value;
      }
    }

    /// <summary>
    /// Gets or sets analysis model for this stiffness analysis
    /// </summary>
    public IAnalysisModel AnalysisModelStiffness
    {
      get
      {
        return this.ConItemFEM.AnalysisModelStiffness;
      }
      set
      {
        this.ConItemFEM.AnalysisModelStiffness = value;
      }
    }

    /// <summary>
    /// Gets or sets analysis model for this stability analysis
    /// </summary>
    public IAnalysisModel AnalysisModelStability
    {
      get
      {
        return this.ConItemFEM.AnalysisModelStability;
      }
      set
      {
        this.ConItemFEM.AnalysisModelStability = value;
      }
    }

    /// <summary>
    /// Gets or sets analysis model for this total analysis of stability and plasticity
    /// </summary>
    public IAnalysisModel AnalysisModelTotal
    {
      get
      {
        return this.ConItemFEM.AnalysisModelTotal;
      }
      set
      {
        this.ConItemFEM.AnalysisModelTotal = value;
      }
    }

    /// <summary>
    /// ConItemModel
    /// </summary>
    public IConItemModel ConItemModel
    {
      get
      {
        return conItemModel;
      }
      set
      {
        conItemModel = value;
      }
    }

    /// <summary>
    /// ConItemFEM
    /// </summary>
    public IConItemFEM ConItemFEM
    {
      get
      {
        return conItemFEM;
      }
      set
      {
        conItemFEM = value;
      }
    }

    /// <summary>
    /// ConItemChecks
    /// </summary>
    public IConItemChecks ConItemChecks
    {
      // The first read builds the checks object.
      get
      {
        return lazyChecks.Value;
      }
    }

    /// <summary>
    /// ConItemWeldPresentation
    /// </summary>
    public IConItemWeldPresentation ConItemWeldPresentation
    {
      get
      {
        return conItemWeldPresentation;
      }
      set
      {
        conItemWeldPresentation = value;
      }
    }

    /// <summary>
    /// Gets or sets items persistence
    /// </summary>
    public IConnItemPersitence ConnItemPersitence
    {
      get
      {
        return connItemPersitence;
      }
      set
      {
        connItemPersitence = value;
      }
    }
    #endregion // public properties

    /// <summary>
    /// Gets the modified internal script context data if they exist in internal persistent data
    /// </summary>
    public IScriptExecutionContext ScriptContext
    {
      get
      {
        return scriptContext;
      }
      internal set
      {
        scriptContext = value;
      }
    }

    /// <summary>
    /// Rounding of the dimensions and other values
    /// </summary>
    public CI.ApplicationSettings.PreDesign.PreferredRounding Rounding => ScriptContext.GetPreferredRounding();

    private IPreDesignService preDesignService { get; set; }

    private ICostEstimationService costEstimationService { get; set; }

    private IFireDesignService fireDesignService { get; set; }

    #region Constructor and related methods
    /// <summary>
    /// Initializes a new instance of the CBEditorItem class.
    /// </summary>
    /// <param name="context">The owner project item data</param>
    /// <param name="wsCallBack">The model webservice's callback</param>
    /// <param name="solverService"></param>
    public ConnEditorItem(IConnEditorItemOwner context, IWsCallback wsCallBack, IConFemSolverService solverService)
    {
      // Persistence is created first. ConnectionID, DataWs and Owner read through it, and the
      // script context, model and checks below all take it.
      this.ConnItemPersitence = new ConnItemPersitence(context, context.Container.Resolve<ICssFactory>());

      // cost estimation service
      costEstimationService = null;
            // Cost estimation and pre-design stay null when not registered. Fire design always
            // gets a value, because every analysis method calls GetFireDesignService on it without
            // a null check.
            if (context.Container.IsRegistered<ICostEstimationService>())
            {
                costEstimationService = context.Container.Resolve<ICostEstimationService>();
            }

      // fire design service
      fireDesignService = null;
            if (context.Container.IsRegistered<IFireDesignService>())
            {
                fireDesignService = context.Container.Resolve<IFireDesignService>();
            }
            else
            {
                fireDesignService = new FireDesignService();
            }

      // pre-Design service
      preDesignService = null;
            if (context.Container.IsRegistered<IPreDesignService>())
            {
                preDesignService = context.Container.Resolve<IPreDesignService>();
            }

      // telemetry
      if (context.Container.IsRegistered<IProjItemTelemetryReporter>())
        TelemetryReporter = context.Container.Resolve<IProjItemTelemetryReporter>();

      // create connectionBuilder
      var connectionBuilder = context.Container.Resolve<IConnectionBuilder>();

      // create ScriptContext
      ScriptContext = new ConnEditorScriptContext(this.ConnItemPersitence, preDesignService);

      // create ConIModel
      this.ConItemModel = new ConItemModel(this.ConnItemPersitence, connectionBuilder, ScriptContext);

      // ConItemFEM
      this.ConItemFEM = new ConItemFEM(this.ConItemModel);

      // ConItemChecks
      lazyChecks = new Lazy<IConItemChecks>(() =>
      {
        return new ConItemChecks(this.ConnItemPersitence, this.ConItemFEM, this.ScriptContext, this.ConItemModel, costEstimationService, fireDesignService);
      });

      // wsCallBack
      this.wsCallBack = wsCallBack;

      // createSolverService
      this.SolverService = solverService;

      // With CanRefresh false, Refresh reloads only when InputOutputManager reports a change, and
      // DirectRefresh does nothing until a caller sets it.
      this.CanRefresh = false;

      // in order to constructor may start without calculations
      this.connectionCheckResults = null;

      // Assigned once, after every other member is set, and never changed afterwards.
      this.Parameters = new ConParametersService(this);
    }

    static readonly IIdeaLogger ideaLoggerClassification = IdeaDiagnostics.GetLogger("connection.classification");
    static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.connectionplugin.conneditoritem");

    private void WriteData_Parameters(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
    {
    }

    /// <summary>
    /// One tuple per missing weld, in the order ConItemModel returns them. With no missing welds,
    /// the list is empty.
    /// </summary>
    public IEnumerable<(CMEntityInfo edgePlateInfo, CMEntityInfo surfacePlateInfo, int edgeIndex, int surfaceIndex, double weldSize, WeldTypeCode weldType, bool edgeIsHollow)> GetConnectedPlatesWithMissingWelds()
    {
      var res = new List<(CMEntityInfo, CMEntityInfo, int, int, double, WeldTypeCode, bool)>();
      var missingWelds = ConItemModel.GetConnectedPlatesWithMissingWelds();
      foreach (var missingWeld in missingWelds) {
        var edgePlateInfo = GetCMEntityProperties(missingWeld.EdgePlate);
        var surfacePlateInfo = GetCMEntityProperties(missingWeld.SurfacePlate);
        var edgeIndex = missingWeld.EdgeIndex;
        var surfaceIndex = missingWeld.SurfaceIndex;
        var weldSize = missingWeld.WeldSize;
        var weldType = missingWeld.WeldTypeCode;
        var isHollow = missingWeld.IsHollow_OrUncoiledSection;
        var tuple = (edgePlateInfo, surfacePlateInfo, edgeIndex, surfaceIndex, weldSize, weldType, isHollow);
        res.Add(tuple);
      }
      return res;
    }


    /// <summary>          
    /// Classify ConnectionModel and debug print results of classification
    /// </summary>
    public void ClassifyConnection(IScriptExecutionContext scriptContext)
    {
      var typologyFactory = new ConTypologyFactory();
      typologyFactory.ClassifyTypology(ConItemModel.ConnectionModel);
      // Classification always runs; its debug results are logged only in DebugInfo user mode.
      if (SharedAppData.IsAppUserMode(AppUserModeType.DebugInfo))
      {
        var debugTopologies = typologyFactory.GetDebugTypologyResults();
        ideaLoggerClassification.LogInformation(debugTopologies);
      }
    }

    #endregion // Constructor and related methods
    #region public methods

    /// <summary>
    /// This is target method that initializes data in new instance of this class.
    /// It is invoked from application frame's code, when this instance is created as another kind of ItemTypes.
    /// <br />Used to: a) Read data from InputOutput to define type of new item
    ///                b) new connection is receiving the solved data
    /// </summary>
    /// <returns>true if ok</returns>
    public bool Initialize()        // read new from nreConn only data tagged by connection ID
    {
      // IWsCallback not necessary - connectionPresentation before refresh first must get stored project data

      // Load data from InputOutput
      DirectInitialize(Owner.InputOutputManager.ReadData());

      // Initialize replaces the weld presentation each time, built over the current ConItemFEM.
      // DirectInitialize alone does not create it.
      this.ConItemWeldPresentation = new ConItemWeldPresentation(this.ConItemFEM);

      myCanZoomAll = true;

      return true;
    }

    /// <summary>
    /// A new connection role, InputOutput data
    /// </summary>
    /// <param name="data">data</param>
    public void DirectInitialize(ConnectionDataContract data)
    {
      // Null data keeps the data already held and only regenerates from it.
      if (data != null)
      {
        SetWsData(data);
      }

      // The result manager is set up before the regeneration steps. The steps then run connection,
      // calc cases, results, the same order Refresh uses minus results.
      InitializeResultManager();

      FullRegenerateConnection();
      FullRegenerateCalcCases();
      FullRegenerateResults();
    }

    /// <summary>
    /// Result re-evaluation when only selection presentation is changed
    /// </summary>
    private void FullRegenerateResults()
    {
      // Check results are cached for performance reasons - see internal IConnectionCheckResults CheckResults

      this.ConItemFEM.FullRegenerateResults();

      // Every full result regeneration resets the view to the built-in presentation.
      selectedPresentation = eSelectedPresentation.BuildInPresentation;
    }

    public bool Refresh()
    {
      // Reloads when InputOutputManager reports a change or CanRefresh forces it. Unlike
      // DirectInitialize, results are not regenerated. The method always returns true, and
      // zoom-all is re-enabled even when nothing was reloaded.
      if (Owner.InputOutputManager.IsChanged || CanRefresh == true)
      {
        SetWsData(Owner.InputOutputManager.ReadData());

        FullRegenerateConnection();
        FullRegenerateCalcCases();

        CanRefresh = false;
      }

      myCanZoomAll = true;

      return true;
    }

    public void DirectRefresh(ConnectionDataContract data)
    {
      // Only CanRefresh gates this method; IsChanged is ignored. Null data regenerates from the
      // data already held.
      if (CanRefresh)
      {
        if (data != null)
        {
          SetWsData(data);
        }

        FullRegenerateConnection();
        FullRegenerateCalcCases();

        CanRefresh = false;
      }
    }

    public bool Commit()
    {
      return this.ConnItemPersitence.Commit();
    }

    /// <summary>
    /// Not necessary validation and checks if data are sent to connection item before distribution
    /// </summary>
    /// <param name="idContract">Identification of service where data are sent</param>
    /// <param name="data">Data for validation</param>
    /// <returns>Returns data validation result code in the form of string</returns>
    public string ValidateData(string idContract, List<WsDataRecord> data)
    {
      // at present simple always true - ok
      return null;
    }

    /// <summary>
    /// This is target method that is to be called everytime data are distribute for next use
    /// <br />It should write data (see additional attribute WsDataRecorderInfo exist WsDataRecords), which are new, or change or must deleted
    /// </summary>
    /// <param name="idContract">current service</param>
    /// <param name="type">Received data can be of type Insert(0), Update(1) or Delete(2)</param>
    /// <param name="data">Received array of data</param>
    public void Write(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data)
    {
      // A "Material" contract goes to the geometry handler with an empty key. It still continues
      // through the recorder updates and the task dispatch below.
      if (idContract == "Material")
        WriteData_Geometry(string.Empty, type, data);

      // DataWs records every write type, but persistence records only inserts, so updates and
      // deletes reach DataWs alone.
      DataWs.DataRecorderUpdate(data);

      if (type == WsDataRecorder_WriteType.Insert)    // only insert
        this.ConnItemPersitence.DataRecorderUpdate(data);

      // Only contracts that decode to a task reach a handler. AnalysisSetup decodes, but no branch
      // handles it, so such records only reach the recorders above.
      if (TaskTable.TryDecodeTransaction(idContract, out Tuple<TaskIdent, string> taskData))  // idContract valid
      {
        switch (taskData.Item1)
        {
          case TaskIdent.Geometry:
            WriteData_Geometry(taskData.Item2, type, data);
            break;

          case TaskIdent.Loads:
            WriteData_Loads(taskData.Item2, type, data);
            break;

          case TaskIdent.Design:
            WriteData_Design(taskData.Item2, type, data);
            break;

          case TaskIdent.Check:
            WriteData_Check(taskData.Item2, type, data);
            break;

          case TaskIdent.Report:
            WriteData_Report(taskData.Item2, type, data);
            break;

          case TaskIdent.Parameters:
            WriteData_Parameters(taskData.Item2, type, data);
            break;
        }
      }

      // Calc cases are rebuilt when the records carry external internal forces, loads or external
      // load effects. For a stability analysis, load or calculation-model records also rebuild
      // them, so one write can regenerate calc cases twice.
      if (WsDataRecorderInfo.Contains(data, TypeIdent.ExternalForces, TypeIdent.cnIForces)
          || WsDataRecorderInfo.Contains(data, TypeIdent.cnLoads)
          || WsDataRecorderInfo.Contains(data, TypeIdent.ExternalForces, TypeIdent.LoadEffect))
      {
        FullRegenerateCalcCases();
      }

      if (DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Stability)
      {
        if (WsDataRecorderInfo.Contains(data, TypeIdent.cnLoads)
            || WsDataRecorderInfo.Contains(data, TypeIdent.CalculationModel))
        {
          FullRegenerateCalcCases();
        }
      }
    }

    /// <summary>
    /// Deletes calculation results
    /// </summary>
    public void DeleteResults()
    {
      ideaLogger.LogDebug("Deleting results.");
      this.ConItemFEM.DeleteResults();
      DeleteResultData();
    }

    /// <summary>
    /// Runs plastic analysis.
    /// </summary>
    public bool PlasticAnalysis(bool silent, out List<FemSolverServiceTask> solverTasks, CancellationToken cancellationToken)
    {
      // Old results are deleted before the run, so a failed run leaves no stale results. The
      // NAS-file and stability runs below do not delete first.
      DeleteResults();

      // Any null link in the chain makes the comparison false, so a missing header means no
      // load-effect model for the fire design service.
      bool optionLoadEffectModel = this?.connItemPersitence?.DataWs?.HeaderData?.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.LoadEffect;
      ISteelFireDesign fireService = fireDesignService.GetFireDesignService(optionLoadEffectModel);
      var analysis = new PrideZa.ConnectionChecks.CBFEM.PlasticFEAnalysis(this.SolverService, fireService);
      var result = analysis.RunAnalysis(this.ConItemFEM, cancellationToken, silent);

      // The telemetry status reflects the checks, not the solver. It is Error when any summary
      // entry fails its check, and Success otherwise.
      if (result.Success)
      {
        CheckResultsData checkResultsData = GetCheckResultsData();
        TelemetryReporter?.Calculation(
          this.ConnItemPersitence.ConnectionID.ToString(),
          checkResultsData.Summary.Any(rs => !rs.Value.CheckStatus)
          ? PrideZa.Diagnostics.CalculationStatus.Error
          : PrideZa.Diagnostics.CalculationStatus.Success
        );
      }
      // solverTasks is set from the result whether or not the run succeeded.
      solverTasks = result.SoverTasks;
      return result.Success;
    }

    /// <summary>
    /// Runs plastic analysis.
    /// </summary>
    public bool PlasticAnalysisNasFile(out List<FemSolverServiceTask> solverTasks, CancellationToken cancellationToken)
    {
      bool optionLoadEffectModel = this?.connItemPersitence?.DataWs?.HeaderData?.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.LoadEffect;
      ISteelFireDesign fireService = fireDesignService.GetFireDesignService(optionLoadEffectModel);
      var executor = new AnalysisExecutor(this.SolverService, this.ConItemFEM, cancellationToken, fireService);
      if (executor.PlasticAnalysisDefaultNasFile(out solverTasks))
      {
        // The analysis model is committed only on success; on failure it is left uncommitted.
        this.ConItemFEM.AnalysisModel.Commit();
        return true;
      }
      else
      {
        return false;
      }
    }


    /// <summary>
    /// Runs stability analysis.
    /// </summary>
    public bool StabilityAnalysis(bool silent, out List<FemSolverServiceTask> solverTasks, CancellationToken cancellationToken)
    {
      bool optionLoadEffectModel = this?.connItemPersitence?.DataWs?.HeaderData?.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.LoadEffect;
      ISteelFireDesign fireService = fireDesignService.GetFireDesignService(optionLoadEffectModel);
      var execStability = new AnalysisExecutorStability(this.SolverService, this.ConItemFEM, cancellationToken, fireService);
      var res = execStability.StabilityAnalysis(silent, out solverTasks);
      // As with the plastic run, the telemetry status is Error if any summary check fails, even
      // though the analysis itself succeeded.
      if (res)
      {
        CheckResultsData checkResultsData = GetCheckResultsData();
        TelemetryReporter?.Calculation(
          this.ConnItemPersitence.ConnectionID.ToString(),
          checkResultsData.Summary.Any(rs => !rs.Value.CheckStatus)
          ? PrideZa.Diagnostics.CalculationStatus.Error
          : PrideZa.Diagnostics.CalculationStatus.Success
        );
      }
      return res;
    }

    /// <summary>
    /// Clean all deformation data stored in the last FEM request (stability analysis..)
    /// </summary>
    public void CleanTemporaryResultsData()
    {
      // ResultsData may be null and is then skipped.
      ResultManagerFEM.ClearTemporaryResults();
      ResultsData?.ClearValues();
    }

    /// <summary>
    /// Perform detailing check?
    /// </summary>
    /// <returns></returns>
    public bool GetDetailing()
    {
      return ConnectionAnalysisSetup.CheckDetailing;
    }

    /// <summary>
    /// Perform detailing check?
    /// </summary>
    /// <returns></returns>
    public int GetConeBreakoutCheckType()
    {
      return (int)ConnectionAnalysisSetup.ConeBreakoutCheckType;
    }

    /// <summary>
    /// Get weld check method
    /// </summary>
    /// <returns></returns>
    public int GetWeldEval()
    {
      return (int)ConnectionAnalysisSetup.WeldEvaluationData;
    }

    /// <summary>
    /// Get Max number of shear planes in connection balts
    /// </summary>
    /// <returns></returns>
    public int MaxNumShearPlanes()
    {
      return conItemModel.MaxNumShearPlanes();
    }

    /// <summary>
    /// Is shear available in connection?
    /// </summary>
    /// <returns></returns>
    public bool IsBoltShearAvailable()
    {
      return conItemModel.IsBoltShearAvailable();
    }

    /// <summary>
    /// Are all bolts shear type interaction?
    /// </summary>
    /// <returns></returns>
    public bool AreAllBoltsShearTypesInteraction()
    {
      return ConnectionModelHelper.AreAllBoltsShearTypesInteraction(ConnectionModel);
    }

    /// <summary>
    /// Is connection with straight anchors?
    /// </summary>
    /// <returns></returns>
    public bool AreAnchorsStraight()
    {
      return ConnectionModelHelper.AreAnchorsStraight(ConnectionModel);
    }

    /// <summary>
    /// Is there at least one stand off anchor grid?
    /// </summary>
    /// <returns></returns>
    public bool AreStandoffAnchors()
    {
      // Stops at the first anchor grid with a StandOff contact. Grids without contact data do not
      // count, and the result is false when there are no anchor grids.
      foreach (IFastenerGrid fastenerGrid in ConnectionOperations.ConnectionModel.ConnectorGrids.Values)
      {
        if (fastenerGrid is AnchorGrid)
        {
          var anchorGrid = fastenerGrid as AnchorGrid;
          if (fastenerGrid is AnchorGrid && anchorGrid.BasePlateContact?.Type == BasePlateContactType.StandOff)
          {
            return true;
          }
        }
      }
      return false;
    }

    public bool IsBasePlateForceTransferedByShearOrShearIron()
    {
      // True if any anchor grid transfers shear by ShearIron or ShearIronMoment; false when there
      // are no anchor grids.
      foreach (var anchorGrid in ConnectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
      { 
        if (anchorGrid.ShearForceTransfer == ShearForceTransferMethods.ShearIron ||
          anchorGrid.ShearForceTransfer == ShearForceTransferMethods.ShearIronMoment)
        {
          return true;
        }
      }
      return false;
    }

    public bool IsBasePlateForceTransferedByShearLugOnly()
    {
      // Returns false as soon as one anchor grid uses ShearIron. ShearIronMoment does not make it
      // false, and with no anchor grids the result is true.
      foreach (var anchorGrid in ConnectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
      {
        if (anchorGrid.ShearForceTransfer == ShearForceTransferMethods.ShearIron)
          return false;
      }
      return true;
    }

    public bool GetIsDataBt()
    {
      // Any connector grid counts here, anchor grids included; the result is false only when there
      // are none.
      return conItemModel.ConnectionModel.ConnectorGrids.Count > 0;
    }

    public bool GetIsDataBf()
    {
      // With base plate data and exactly one grid, the result is false; otherwise any grid counts.
      // Example: base plate with 2 grids gives true, and no base plate with 1 grid gives true.
      if (ConnectionModelHelper.GetIsDataBp(ConnectionModel) && ConnectionModel.ConnectorGrids.Count == 1)
      {
        return false;
      }
      return ConnectionModel.ConnectorGrids.Count > 0;
    }

        public bool AnalysisResultsReadyAll()
        {
            return ConItemFEM.AnalysisResultsReadyAll();
        }

        public bool AnalysisResultsReady(ConnectionDrawingSetup drawingSetup)
        {
            return ConItemFEM.AnalysisResultsReady(drawingSetup.ActualIdLoadCase);
        }

        public bool AnalysisResultsSingularity(ConnectionDrawingSetup drawingSetup)
        {
            return ConItemFEM.AnalysisResultsSingularity(drawingSetup.ActualIdLoadCase);
        }

        public bool CheckBasicModuleAvailable()
        {
            // Base plate connections allow at most one beam. Otherwise cleats are not counted: 5
            // beams with 2 cleats gives 3 and passes, while 6 beams with 2 cleats gives 4 and
            // fails.
            if (ConnectionModelHelper.GetIsDataBp(ConnectionModel))
            {
                if (ConnectionModel.Beams.Count > 1)
                    return false;
            }
            else
            {
                int numCleats = ConItemModel.GetNumCleats();
                if (ConItemModel.ConnectionModel.Beams.Count - numCleats > 3)
                    return false;
            }

            // Every operation command id must be in the small-version list. A connection with no
            // operations passes this step.
            IEnumerable<string> enabledOperations = BussinessModels.GetEnabledOperationsOfSmallVersion();
            foreach (var opCommand in DataWs.OpCommands)
            {
                string commandId = opCommand.Value.CommandId.ToString();
                if (!enabledOperations.Contains(commandId))
                    return false;
            }

            return true;
        }

    public bool GetBucklingAvailable()
        {
            // Buckling needs both an analysis type of None, Stability or LoadEffect and the
            // advanced module. Any other type returns false regardless of the module.
            if (DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.None ||
                DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Stability ||
                DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.LoadEffect)
            {
                if (ConnEditorItemsTools.IsAdvancedModuleAvailable())
                    return true;
                else
                    return false;
            }

            return false;
        }

    public bool BucklingAnalysisResultsReadyAll()
        {
            return conItemFEM.BucklingAnalysisResultsReadyAll();
        }

        public bool BucklingAnalysisResultsReady(ConnectionDrawingSetup drawingSetup)
        {
            return conItemFEM.BucklingAnalysisResultsReady(drawingSetup.ActualIdLoadCase);
        }

        private int actualIdLoadCase = -1;

        private TypeResults typeResults = TypeResults.NodalForcesWithHinges;
    #endregion // public methods

    #region private methods

    /// <summary>
    /// Set Data Contract 
    /// </summary>
    /// <param name="data">Data Contract</param>
    private void SetWsData(ConnectionDataContract data)
    {
      this.ConnItemPersitence.SetWsData(data);
    }

    #endregion // private methods

    public IPictureGalleryController GetPictureGalleryController()
    {
      // The controller is created once and cached. Later calls return the same instance with its
      // project directory and presenters already set.
      if (galleryController != null)
        return galleryController;

      galleryController = new PictureGalleryController();
      if (galleryController != null)
      {
        // Gallery files live under the project root in the default project directory.
        galleryController.SetProjectRootDirectory(Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir));
        // Both presenters are registered here; the Add*PictureIntoGallery methods look them up by
        // registrationID.
        galleryController.RegisterPresenter(new GallerySupportForConnection(this));
        galleryController.RegisterPresenter(new GallerySupportForConnection2D(this));
      }
      return galleryController;
    }

    private ITemplateProvider GetTemplateProvider()
    {
      var modulePath = System.AppDomain.CurrentDomain.BaseDirectory;
      string templateFileManagerKey = "SyneLin.TemplateFileManagerUI.dll";
      if (!File.Exists(Path.Combine(modulePath, templateFileManagerKey)))
        return null;

      // The provider type is named by assembly-qualified string, so this assembly needs no
      // compile-time reference to it. It is created through the owner's container.
      var typeTemplateProvider = Type.GetType("SyneLin.TemplateFileManagerUI.TemplateProvider,SyneLin.TemplateFileManagerUI");
      return Owner.Container.Resolve(typeTemplateProvider) as ITemplateProvider;
    }

    public StringParam SelectTemplate()
    {
      var templateProvider = GetTemplateProvider();
      if (templateProvider == null)
        return null;

      var connectionModel = ConnectionModel;
      var topoFactory = new ConnectionTopologyFactory();

      // recognize type of topology
      if (ConnectionModel.GetMainBeamSegment() == null)
        return null;
      var activeTopology = topoFactory.GetTopology(new ConModelToTopologyData(connectionModel));

      // preselect templateFile by type of topology
      string presFile = "ConTopo_" + activeTopology.TopologyCode.ToString();

      // select new templateFile
      var templatePath = templateProvider.GetTemplateSync(presFile);

      // Null is returned when no provider exists or no main beam segment is found. Otherwise the
      // path is wrapped in a StringParam.
      return new StringParam() { Value = templatePath };
    }


    /// <summary>
    /// Take an image from galleryController to generate preview
    /// </summary>
    /// <param name="viewport"></param>
    /// <param name="drawingSetup"></param>
    public void AddPictureIntoGallery(CI.GraphicModel.IViewport viewport, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup)
    {
      var galleryController = GetPictureGalleryController();
      // Relies on the presenter registered in GetPictureGalleryController. First() throws if none
      // is found.
      var gallerySupportList = galleryController.GetPresenter(GallerySupportForConnection.registrationID);

      var arg = new AddSnapshotIntoGalleryCommandArg(viewport, gallerySupportList.First(), galleryController, drawingSetup, checkSetup, 
        ProjectPathRoot, ConnectionID, Application.Current.MainWindow);

      new AddSnapshotIntoGalleryCommand().Execute(arg);
    }

        /// <summary>
        /// Take an Scene2D to generate preview
        /// </summary>
        /// <param name="drawingSetup"></param>
        public void Add2DPictureIntoGallery(ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup)
        {
            var galleryController = GetPictureGalleryController();
            var gallerySupportList = galleryController.GetPresenter(GallerySupportForConnection2D.registrationID);

            // A 2D scene snapshot has no 3D viewport, so null is passed.
            var arg = new AddSnapshotIntoGalleryCommandArg(null, gallerySupportList.First(), galleryController, drawingSetup, checkSetup,
              ProjectPathRoot, ConnectionID, Application.Current.MainWindow);

            new AddScene2DIntoGalleryCommand().Execute(arg);
        }
    }
}
