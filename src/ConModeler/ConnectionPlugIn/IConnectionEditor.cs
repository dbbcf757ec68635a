using CI.DataModel;
using CI.GraphicModel;
using GALVENO.Services;
using GALVENO.Services.NonConformity;
using CI.SceneDrw2D;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.Controls.CartesianChart.Model;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using ConDesignProposer.Common;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.ViewModel;
using ConModeler.Controller;
using ConModeler.Controller.Item;
using ConModeler.Data;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ConModeler.ConnectionPlugIn.Service.Scene3D;
using PrideZa.ConDesignProposer.Common;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Web service for connection modelling and design rules
	/// </summary>
	[WsServiceInterface]
	[Guid("D379F17A-DBBD-40DB-AFE5-AB97DA2EC37E")]
	public interface IConnectionEditor : IWsDataRecorder, IParametersService
	{
		/// <summary>
		/// Id of the actual connection in editor
		/// </summary>
		Guid ActualConnectionId { get; }
		/// <summary>
		/// Read all data from this instance
		/// </summary>
		[WsServiceMethod]
		ConnectionDataContract ReadData();
		/// <summary>
		/// Save data from dataContract to this instance
		/// </summary>
		[WsServiceMethod]
		BoolParam SaveData(ConnectionDataContract data);
		/// <summary>
		/// Plastic analysis
		/// </summary>
		[WsServiceMethod]
		BoolParam PlasticAnalysis(BoolParam silent);

		/// <summary>
		/// Runs plastic analysis on the connection data passed in, where PlasticAnalysis has no
		/// connection argument and takes only the silent flag. The silent flag is passed the same
		/// way in both. Like the other analysis calls it carries the service-method attribute, so
		/// its name and parameter list are part of the web service contract. Changing them affects
		/// every caller of the service, not just code in this assembly. The outcome is reported
		/// only as a BoolParam, so a caller that needs more detail has to query it separately.
		/// </summary>
		[WsServiceMethod]
		BoolParam PlasticAnalysisAll(ConnectionDataContract connection, BoolParam silent);

		/// <summary>
		/// Stability analysis
		/// </summary>
		[WsServiceMethod]
		BoolParam StabilityAnalysis(BoolParam silent, ConnectionDrawingSetup drawSetup);
		/// <summary>
		/// Return true if the analysis results are available (not dirty)
		/// </summary>
		[WsServiceMethod]
		BoolParam AnalysisResultsReady(ConnectionDrawingSetup drawSetup);
		/// <summary>
		/// Return true if the analysis results exist and contains singularity
		/// </summary>
		[WsServiceMethod]
		BoolParam AnalysisResultsSingularity(ConnectionDrawingSetup drawSetup);
		/// <summary>
		/// Return true if the buckling analysis results are available (not dirty)
		/// </summary>
		[WsServiceMethod]
		BoolParam BucklingAnalysisResultsReady(ConnectionDrawingSetup drawSetup);
		/// <summary>
		/// Return true if the Bp is available
		/// </summary>
		[WsServiceMethod]
		BoolParam GetIsDataBp();
		/// <summary>
		/// Is buckling available
		/// </summary>
		[WsServiceMethod]
		BoolParam GetBucklingAvailable();
		/// <summary>
		/// Is basic module available
		/// </summary>
		[WsServiceMethod]
		BoolParam CheckBasicModuleAvailable();
		/// <summary>
		/// Gets detailing
		/// </summary>
		[WsServiceMethod]
		BoolParam GetDetailing();
		/// <summary>
		/// code of cone breakout for anchor plates or members made of concrete
		/// </summary>
		[WsServiceMethod]
		IntParam GetConeBreakout();
		/// <summary>
		/// Are all bolt types interaction
		/// </summary>
		[WsServiceMethod]
		BoolParam AreAllBoltsShearTypesInteraction();
		/// <summary>
		/// Are all anchors straight
		/// </summary>
		[WsServiceMethod]
		BoolParam AreAnchorsStraight();
		/// <summary>
		/// Are all anchors standoff or straight
		/// </summary>
		[WsServiceMethod]
		BoolParam AreStandoffAnchors();
		/// <summary>
		/// If shear lug is available base plate force can be transferred by shear of shear iron
		/// </summary>
		[WsServiceMethod]
		BoolParam IsBasePlateForceTransferedByShearOfShearIron();
		/// <summary>
		/// Is bolt shear component enabled
		/// </summary>
		[WsServiceMethod]
		BoolParam IsBoltShearAvailable();
		/// <summary>
		/// The maximal number of shear planes
		/// </summary>
		[WsServiceMethod]
		IntParam MaxNumShearPlanes();
		/// <summary>
		/// Calculated of manual property MomentX0Act of beam: 1-100%, 2-80%, 3-60%, 4-40% and 5-20%
		/// </summary>
		[WsServiceMethod]
		IntParam GetCapacityDesignPropertyBeam();
		/// <summary>
		/// Calculated of reduce moment My of column
		/// </summary>
		[WsServiceMethod]
		DoubleParam GetCapacityDesignPropertyMy();
		/// <summary>
		/// Get ids of attached beams which are column
		/// </summary>
		[WsServiceMethod]
		ObjectParam GetCapacityDesignBeams();
		/// <summary>
		/// Get actual value of type weld evaluation
		/// </summary>
		[WsServiceMethod]
		IntParam GetWeldEval();
		/// <summary>
		/// Get actual value of bt
		/// </summary>
		[WsServiceMethod]
		BoolParam GetIsDataBt();
		/// <summary>
		/// Get actual value of Bf
		/// </summary>
		[WsServiceMethod]
		BoolParam GetIsDataBf();
		
		/// <summary>
		/// Calculates balance of initial internal forces
		/// </summary>
		[WsServiceMethod]
		InternalForcesData CalcLoadBalance(List<InternalForcesData> input);
		/// <summary>
		/// Get beam id by its operation id
		/// </summary>
		[WsServiceMethod]
		IntParam BeamByOperationId(IntParam beamOperationId);
		/// <summary>
		/// Calculate resistances
		/// </summary>
		[WsServiceMethod]
		List<InternalForcesData> CalcResistances();

        /// <summary>
        /// Copies loads assigned to CBFEM model in CBFEM to CD connection.
        /// </summary>
        [WsServiceMethod]
        CopyLoadsResponse CopyLoadsToConnection(GuidParam connId);
		/// <summary>
		/// Check possible mapping between beams and cd operations
		/// </summary>
		[WsServiceMethod]
		Dictionary<IntParam, BeamLoadsImportMappingData> TestConnectionTopology(StringParam connectionFile, GuidParam connIdExternal);
		/// <summary>
		/// Check possible mapping between beams and cd operations inside one connection
		/// </summary>
		[WsServiceMethod]
		Dictionary<IntParam, BeamLoadsImportMappingData> TestConnectionTopologyInternal(GuidParam connIdInternal);
		/// <summary>
		/// Returns topology code
		/// </summary>
		[WsServiceMethod]
		InsignedLongParam GetTopologyCode(TopologyConnection topologyRecipe);
		/// <summary>
		/// Calculates forces position from length for beam.
		/// </summary>
		[WsServiceMethod]
		DoubleParam CalcForcesPosition(IntParam beamId, BoolParam isBegin);
		/// <summary>
		/// Raise when connection data changed
		/// </summary>
		[WsServiceMethod]
		void RaiseChangeData(List<StringParam> changedProperties);
		/// <summary>
		/// Raise when connection deleting
		/// </summary>
		[WsServiceMethod]
		void RaiseConnectionDeleted(GuidParam connId);
		/// <summary>
		/// Get scene of legend in picture 
		/// </summary>
		[WsServiceMethod]
		byte[] LegendPicture(ConnectionDrawingSetup drawingSetup, IntParam width, IntParam height);
		/// <summary>
		/// Gets picture of connection in detailed mode
		/// </summary>
		[WsServiceMethod]
		byte[] DetailedPicture(ConnectionDrawingSetup drawingSetup, IntParam width, IntParam height);
		/// <summary>
		/// Get scene of check results in picture
		/// </summary>
		[WsServiceMethod]
		byte[] CheckResultsPicture(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, IntParam width, IntParam height);
		/// <summary>
		/// Delete all calculations results from run connection
		/// </summary>
		[WsServiceMethod]
		void DeleteResults(ConnectionDataContract connectionID);
		/// <summary>
		/// Assign viewport to the Web service controller
		/// </summary>
		void AssignViewportToController(IViewport viewport);
		/// <summary>
		/// Gets clipping box service
		/// </summary>
		IClippingBoxService GetClippingBoxService();
        /// <summary>
        /// Scene regenerate geometry in 3D Editor
        /// </summary>
        void SceneRegenerateGeometry(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup);
        /// <summary>
        /// Scene regenerate loads in 3D Editor
        /// </summary>
        void SceneRegenerateLoads(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup);
        /// <summary>
        /// Scene regenerate design in 3D Editor
        /// </summary>
        void SceneRegenerateDesign(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup);
        /// <summary>
        /// Scene regenerate check in 3D Editor
        /// </summary>
        void SceneRegenerateCheck(CheckSetupData setup, ConnectionDrawingSetup drawingSetup);
		/// <summary>
		/// Scene – set view
		/// </summary>
		void SceneSetView(IViewport viewport, ConnectionDrawingSetup drawingSetup);
		/// <summary>
		/// Handled item changed event and returns topology problems
		/// </summary>
		INonConformityIssues ItemChanged(IViewport viewport, ConnectionDrawingSetup drawingSetup);
		/// <summary>
		/// Handled item changed, returns topology problems
		/// </summary>
		INonConformityIssues ItemDataChanged(IViewport viewport, ConnectionDrawingSetup drawingSetup);
		/// <summary>
		/// Handled an item changed event for selected item and it returns a list of topology problems
		/// </summary>
		INonConformityIssues ActualItemDataChanged(IViewport viewport, ConnectionDrawingSetup drawingSetup);
		/// <summary>
		/// Cancel processing. EventHandler for Canceling
		/// </summary>
		void CancelHandler(EventHandler cancelHandler, bool add);
		/// <summary>
		/// SetPaletteSetting
		/// </summary>
		void SetPaletteSetting(PaletteSettingData palette);
		/// <summary>
		/// BuildLegend
		/// </summary>
		Scene2D LegendScene(ConnectionDrawingSetup drawingSetup, CheckSetupData setup, CheckResultsData checkResultsData);
		/// <summary>
		/// BuildDetailed
		/// </summary>
		Scene2D DetailedScene(ConnectionDrawingSetup drawingSetup);
		/// <summary>
		/// BuildCheckResults
		/// </summary>
		Scene2D CheckResultsScene(CheckSetupData drawingSetup, ConnectionDrawingSetup commonDrawSetup, CheckResultsData checkResultsData);
		/// <summary>
		/// BuildStiffnessDiagram
		/// </summary>
		CartesianChartModel StiffnessChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData);
		/// <summary>
		/// BuildTotalCapacityDiagram
		/// </summary>
		CartesianChartModel TotalCapacityChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData);
		/// <summary>
		/// Gets actual connection for editing
		/// The calculating data provider can use the scene
		/// </summary>
		IConnEditorItem ActualConnection { get; }

		/// <summary>
		/// Clears the scene shown in the given viewport. Like the other members that take an
		/// IViewport, it has no service-method attribute, so it is not part of the web service
		/// contract. It can change without touching the service surface.
		/// </summary>
		void SceneClean(IViewport viewport);
		/// <summary>
		/// Create connection browser template
		/// </summary>
		/// <param name="viewport"></param>
		(string, byte[]) CreateConnectionBrowserTemplate(IViewport viewport, bool sortMembers = true);
		/// <summary>
		/// Export the connection to the IOM file format
		/// </summary>
		/// <returns>Path to the saved file</returns>
		StringParam ExportToIOM(StringParam format);

		/// <summary>
		/// Export the connection model to the IOM file format - without results.
		/// </summary>
		/// <returns>Path to the saved file</returns>
		StringParam ExportToIOMModel(StringParam format);

		/// <summary>
		/// Select the template and save it as JSON
		/// </summary>
		StringParam SelectTemplate();
		/// <summary>
		/// Gets the list of opIdents from the template
		/// </summary>
		List<ConnectionCmdData> GetOperationIdentsFromTemplate(string template);
		/// <summary>
		/// Gets the list of opIdents from the IConDesignItem
		/// </summary>
		List<ConnectionCmdData> GetOpIdentsFromConDesignItem(IConDesignItem designItem, ConTypology typology);
		/// <summary>
		/// Opens the template manager
		/// </summary>
		void OpenTemplateManager();

		/// <summary>
		/// Returns property info for a single entity. The parameter is typed as object, so the
		/// compiler accepts any value here. The list form below is restricted to IModelItem, so the
		/// two overloads do not accept the same inputs.
		/// </summary>
		ConModeler.ConnectionPlugIn.DataContract.CMEntityInfo GetCMEntityProperties(Object entity);

		/// <summary>
		/// List form of GetCMEntityProperties over model items. The result is only promised as an
		/// IEnumerable. Callers that walk it more than once, or count it, should not assume it is
		/// already a materialised collection.
		/// </summary>
		IEnumerable<ConModeler.ConnectionPlugIn.DataContract.CMEntityInfo> GetCMEntityPropertiesList(IEnumerable<IModelItem> entities);

		/// <summary>
		/// Calculates the typology from the list of opIdents
		/// </summary>
		ConTypology GetConTypology(IEnumerable<int> filter);

		/// <summary>
		/// Parses the list of SelectOpCmdWithFilterSwitchProp into the list of IModelItems
		/// </summary>
		IEnumerable<IModelItem> ParseSelectionList(IEnumerable<SelectOpCmdWithFilterSwitchProp> selection);

		/// <summary>
	    ///  Saves actual image into gallery
		/// </summary>
	    void AddPictureIntoGallery(IViewport viewport, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup);

		/// <summary>
		///  Saves actual 2D image into gallery
		/// </summary>
		void Add2DPictureIntoGallery(ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup);

		/// <summary>
		/// Show the connection gallery
		/// </summary>
		void OpenGallery();

        /// <summary>
        /// Removes pictures of the connection from gallery
        /// </summary>
        void RemoveConnectionFromGallery(Guid connectionId);

		/// <summary>
		/// Asks client to commit data
		/// </summary>
		void Commit();

		/// <summary>
		/// Creates thumbnail for a current connection
		/// </summary>
		void CreateThumbnail();

		/// <summary>
		/// Delete thumbnail for a connection
		/// </summary>
		void DeleteThumbnail(Guid connId);

		/// <summary>
		/// Get the rounding settings from the machine
		/// </summary>
		PreferredRounding GetPreferredRounding();

		/// <summary>
		/// Get calculation results data
		/// </summary>
		[WsServiceMethod]
		CheckResultsData GetCheckResultsData(CheckSetupData setup);
		/// <summary>
		/// Get calculation buckling results data
		/// </summary>
		[WsServiceMethod]
		CheckResultsData GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup);
		/// <summary>
		/// Get calculation nonconformity results data
		/// </summary>
		[WsServiceMethod]
		CheckResultsData GetCheckResultsDataNonconformity(CheckSetupData setup);
		/// <summary>
		/// Gets bolt assembly data corresponding to the specified mprl id
		/// </summary>
		/// <param name="mprlId">Mprl id</param>
		/// <returns>Bolt assembly data corresponding to the specified mprl id</returns>
		[WsServiceMethod]
		BoltAssemblyData GetBoltAssemblyData(FastenerMprlData mprlId);
		/// <summary>
		/// Gets bolt material data corresponding to the specified mprl id
		/// </summary>
		/// <param name="mprlId">Mprl id</param>
		/// <returns>Material data corresponding to the specified mprl id</returns>
		[WsServiceMethod]
		MaterialMprlData ExtractMaterialMprlData(FastenerMprlData mprlId);

		/// <summary>
		/// Gets the structure of the plates used by the plate editor.
		/// </summary>
		/// <param name="operationId">ID of the operation to which the plate belongs.</param>
		/// <param name="plateType">ID of the plate that needs to be loaded.</param>
		[WsServiceMethod]
		PlateEditorReadOnlyData PlateEditorReadOnly(IntParam operationId, IntParam plateType);

		/// <summary>
		/// Transforms the anchors to correspond to the plate coordinate system
		/// </summary>
		/// <param name="operationId">ID of the operation to which the message belongs.</param>
		/// <param name="partType">ID of the plate…</param>
		/// <param name="anchors">Editor anchor data</param>
		[WsServiceMethod]
		AnchoringEditorData2 PlateEditorTransformAnchorsToPlateLCS(IntParam operationId, IntParam partType, AnchoringEditorData2 anchors);

		/// <summary>
		/// Transforms the anchors to corresponding to the ground coordinate system
		/// </summary>
		/// <param name="operationId">ID of the operation to which the message belongs.</param>
		/// <param name="partType">ID of the plate…</param>
		/// <param name="anchors">Editor anchor data</param>
		[WsServiceMethod]
		AnchoringEditorData2 PlateEditorTransformAnchorsToGridLCS(IntParam operationId, IntParam partType, AnchoringEditorData2 anchors);

		/// <summary>
		/// Creates list of project info format (item1, item2) 
		/// item1 = result of filter, item2 = filtered property with value     
		/// </summary>
		[WsServiceMethod]
		List<Tuple<string, string>> GetProjectInfo();

		/// <param name="connectedMemberID">member ID where loads copy from</param>
		/// <param name="mainMember">member ID  where loads copy to</param>
        RelationsBetweenBeams GetRelationsBetweenTwoMembers(int connectedMemberID, int mainMember);

		/// <summary>
		/// Estimates the cost of the given connection
		/// </summary>
		[WsServiceMethod]
		CostEstimationResults EstimateConnectionCost();

		/// <summary>
		/// Performs pre-design on the specific category and returns the solution in the form of a command.
		/// </summary>
		/// <param name="preDesignType">Type of the pre-design</param>
		/// <param name="category">Category of the pre-design</param>
		/// <param name="commandData">input for the pre-design</param>
		/// <returns>command for the direct editing</returns>
		[WsServiceMethod]
		OpCommandData DoPreDesign(PreDesignType preDesignType, Category category, OpCommandData commandData);

		/// <summary>
		/// Reports telemetry from a plate clash SSBAR service loop exceeding
		/// the maximum allowed limit. Runs on the client side.
		/// </summary>
		/// <param name="telemetryMessage">Prepared string containing descriptive information.</param>
		void ReportPlateWeldClashToTelemetry(string telemetryMessage);

        /// <summary>
        /// Reports to telemetry from connection calculation
        /// </summary>
        /// <param name="isBucklingAnalysis">Indicates is buckling analysis</param>
        /// <param name="calculationTime">Calculation time in seconds</param>
        void ReportConnectionCalculationDataToTelemetry(bool isBucklingAnalysis, double calculationTime);

    }
}
