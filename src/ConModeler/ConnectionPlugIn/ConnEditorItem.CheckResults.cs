/*
 * Sets up the viewport camera, fetches and caches connection check results, saves them as XML, and
 * builds 2D result scenes for the check tables. GetCheckResultsDataSaved reuses the cached
 * connectionCheckResults when it holds analysis entries. Otherwise GetCheckResultsData recomputes
 * the results, replaces the cache and, when there are plate results, writes a per-connection XML
 * file through WriteResultData. CheckResultsScene draws only when analysis results exist for the
 * active load case and a presentation is chosen. It then sets case, result and mesh data, and
 * branches on the selected table to draw plates, welds, fasteners, concrete blocks or fatigue
 * diagrams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CI.Common;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.Results;
using CI.SceneDrw2D;
using GALVENO.Services.NonConformity;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Editor Item.
	/// </summary>
	public partial class ConnEditorItem : IConnEditorItem, IDisposable, IConnectionEditorContext, IConnectionDataRepository
	{
		/// <summary>
		/// Maps the requested scene view to a viewport view type, then zooms to fit and repaints.
		/// ZoomFit refits the current view without changing it, and SelectBox switches to
		/// zoom-window mode without refitting. After the switch the projection is always set from
		/// PerspectiveProjection, so a view value matching no case still updates the projection.
		/// For example, ViewMinusX gives the Right view with orthographic projection when
		/// PerspectiveProjection is false.
		/// </summary>
		public void SceneSetView(IViewport viewport, ConnectionDrawingSetup drawingSetup)
		{
			switch (drawingSetup.SceneView)
			{
			case eSceneView.ViewX:
				viewport.TypeOfView = ViewType.Left;
				viewport.ZoomFit();
				viewport.Invalidate();
				break;
			case eSceneView.ViewMinusX:
				viewport.TypeOfView = ViewType.Right;
				viewport.ZoomFit();
				viewport.Invalidate();
				break;
			case eSceneView.ViewY:
				viewport.TypeOfView = ViewType.Front;
				viewport.ZoomFit();
				viewport.Invalidate();
				break;
			case eSceneView.ViewMinusY:
				viewport.TypeOfView = ViewType.Back;
				viewport.ZoomFit();
				viewport.Invalidate();
				break;
			case eSceneView.ViewZ:
				viewport.TypeOfView = ViewType.Top;
				viewport.ZoomFit();
				viewport.Invalidate();
				break;
			case eSceneView.ViewMinusZ:
				viewport.TypeOfView = ViewType.Bottom;
				viewport.ZoomFit();
				viewport.Invalidate();
				break;
			case eSceneView.View3D:
				viewport.TypeOfView = ViewType.Isonometric;
				viewport.ZoomFit();
				viewport.Invalidate();
				break;
			case eSceneView.ViewOwn:
				viewport.TypeOfView = ViewType.Trimetric;
				viewport.ZoomFit();
				viewport.Invalidate();
				break;
			case eSceneView.ZoomFit:
				viewport.ZoomFit();
				viewport.Invalidate();
				break;
			case eSceneView.SelectBox:
				viewport.ViewActionMode = CI.GraphicModel.ViewActionMode.ZoomWindow;
				viewport.Invalidate();
				break;
			}
			if (drawingSetup.PerspectiveProjection)
			{
				viewport.CameraProjectionType = CI.GraphicModel.CameraProjection.Perspective;
				viewport.Invalidate();
			}
			else
			{
				viewport.CameraProjectionType = CI.GraphicModel.CameraProjection.Orthographic;
				viewport.Invalidate();
			}
		}

		/// <summary>
		/// Forwards to ConnItemPersitence. CheckResultsScene reads the weld evaluation mode and the
		/// AISC stress coefficient from it.
		/// </summary>
		public IConnectionSetup ConnectionAnalysisSetup
		{
			get
			{
				return ConnItemPersitence.ConnectionAnalysisSetup;
			}
		}

		/// <summary>
		/// The cache is reused only when it is non-null and its Analysis collection has at least
		/// one entry, and in that case setup is ignored. Otherwise the full recompute runs, which
		/// also overwrites the cache and may rewrite the XML file.
		/// </summary>
		public CheckResultsData GetCheckResultsDataSaved(CheckSetupData setup)
		{
			if (connectionCheckResults != null && connectionCheckResults.Analysis.Any())
			{
				return connectionCheckResults;
			}
			return GetCheckResultsData(setup);
		}

		public CheckResultsData GetCheckResultsData(CheckSetupData setup = null)
		{
			// The object assigned to the cache, handed to ConItemChecks and returned is the same
			// one, so the cache reflects whatever ConItemChecks puts into it.
			CheckResultsData defaultResults = CheckResultsData.Default;
			connectionCheckResults = defaultResults;
			ConItemChecks.GetCheckResultsData(setup, defaultResults);
			// The XML summary is written only when plate results exist; with none, any earlier
			// file for this connection stays on disk unchanged.
			if (defaultResults.Plates.Any())
			{
				SyneLin.OpenModel.Connection.ConnectionCheckRes results;
				GetIOMCheckRes(defaultResults, out results);
				// Serializes the open-model check result under its ConnectionCheckRes type before
				// it is written as text.
				StringBuilder resultsSerialize = SerializeObject(results, typeof(SyneLin.OpenModel.Connection.ConnectionCheckRes));
				WriteResultData(resultsSerialize.ToString());
			}
			return defaultResults;
		}

		/// <summary>
		/// Writes to ProjectPathRoot/ProjectDir/SummaryDirectory/&lt;ConnectionID&gt;.xml, creating
		/// the directory first if it is missing. An existing file is overwritten and the text is
		/// stored as UTF-16, which is what Encoding.Unicode produces. For example, ConnectionID 5
		/// gives the file 5.xml.
		/// </summary>
		protected void WriteResultData(string result)
		{
			if (!Directory.Exists(Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, DefaultFileNames.SummaryDirectory)))
			{
				Directory.CreateDirectory(Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, DefaultFileNames.SummaryDirectory));
			}
			File.WriteAllText(Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, DefaultFileNames.SummaryDirectory, ConnectionID + ".xml"), result, Encoding.Unicode);
		}

		/// <summary>
		/// Removes the whole summary directory recursively, so XML files of every connection stored
		/// there go, not only this connection's file.
		/// </summary>
		private void DeleteResultData()
		{
			if (Directory.Exists(Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, DefaultFileNames.SummaryDirectory)))
			{
				Directory.Delete(Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, DefaultFileNames.SummaryDirectory), true);
			}
		}

		public CheckResultsData GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup)
		{
			return ConItemChecks.GetCheckResultsDataBuckling(resData, setup);
		}

		public CheckResultsData GetCheckResultsDataNonconformity(CheckSetupData setup)
		{
			return ConItemChecks.GetCheckResultsDataNonconformity(setup);
		}

		public INonConformityIssues GetAllNonconformities()
		{
			return ScriptContext.NonConformityIssues;
		}

		/// <summary>
		/// Returns the OperationId of the analysed member, or 0 when ConItemFEM reports no analysed
		/// member.
		/// </summary>
		public int GetCapacityDesignPropertyBeam()
		{
			SyneLin.Connections.Model.IConnectedBeam analysedMember = ConItemFEM.GetAnalysedMember();
			if (analysedMember != null)
			{
				return analysedMember.OperationId;
			}
			return 0;
		}

		public double GetCapacityDesignPropertyMy()
		{
			return ConItemFEM.GetCapacityDesignPropertyMy();
		}

		/// <summary>
		/// Starts from an empty scene and returns it unchanged when results are not ready or when
		/// no branch finds the selected item. ActualItemTable is the id looked up in each branch's
		/// model and result maps.
		/// </summary>
		public Scene2D CheckResultsScene(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData)
		{
			Scene2D scene2D = new Scene2D();
			// The presentation is compared by numeric value, so it must lie above the value of
			// eResDataType.None. SetCalcCaseData, LoadResults and SetDrawingData run before any
			// drawing so the isoband elements read the active case and mesh setting.
			if (ConItemChecks.AnalysisResultsReady(drawSetup.ActualIdLoadCase) && drawSetup.SelectedPresentation > (eSelectedPresentation)eResDataType.None)
			{
				SetCalcCaseData(drawSetup);
				LoadResults(drawSetup, drawingSetup);
				SetDrawingData(drawSetup);
				if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.Plates || drawingSetup.SelectedTable == CheckSetupData.TypeTable.PlatesStiffness || drawingSetup.SelectedTable == CheckSetupData.TypeTable.PlatesSplice)
				{
					// Both the plate model and its results must exist under the selected id, or
					// the scene stays empty.
					if (ConnectionModel.AllPlates.TryGetValue(drawingSetup.ActualItemTable, out var plate) && checkResultsData.Plates.TryGetValue(drawingSetup.ActualItemTable, out var plateResults))
					{
						SyneLin.Connections.Model.IConnectedBeam plateBeam = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetPlateBeam(plate, ConnectionModel);
						// When the plate results list member plate ids, each member is drawn
						// unrotated and laid out uncoiled along the plate beam. With no ids, the
						// single plate is drawn rotated by its own angle.
						if (plateResults.Items.Count > 0)
						{
							List<Tuple<Scene2D, IPoint3D>> uncoiledParts = new List<Tuple<Scene2D, IPoint3D>>();
							IDictionary<int, SyneLin.Connections.Model.IPlate> uniqueIdPlates = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetUniqueIdPlates(ConnectionModel.AllPlates);
							foreach (int plateId in plateResults.Items)
							{
								// Ids missing from the unique-id plate map are skipped without a
								// drawing.
								if (uniqueIdPlates.TryGetValue(plateId, out var itemPlate))
								{
									SyneLin.ResultsConnectionPresenter.SlabPresenterFEM isobandElement = GetIsobandElement(itemPlate);
									Scene2D detailContent = GetDetailContent(isobandElement, -1, null, null, drawWelds: false, drawBolts: false, 0.0, checkResultsData, null, null);
									// The first outline point is moved into the beam LCS, and its
									// Y and Z are replaced by the plate origin's, so only the
									// position along X comes from the outline. For example, a
									// start of (0.30, 0.05, 0.10) with an origin at (0.25, 0, 0)
									// becomes (0.30, 0, 0).
									IPoint3D startPoint = plateBeam.LCS.TransformToLCS(itemPlate.Geometry.Outline[0].StartPoint);
									IPoint3D origin = plateBeam.LCS.TransformToLCS(itemPlate.LCS.Origin);
									startPoint.Y = origin.Y;
									startPoint.Z = origin.Z;
									uncoiledParts.Add(new Tuple<Scene2D, IPoint3D>(detailContent, startPoint));
								}
							}
							scene2D = GetUncoiledScene(uncoiledParts);
						}
						else
						{
							SyneLin.ResultsConnectionPresenter.SlabPresenterFEM plateIsobands = GetIsobandElement(plate);
							double plateAngle = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.CalculatePlateAngle(plate);
							scene2D = GetDetailContent(plateIsobands, -1, null, null, drawWelds: false, drawBolts: false, plateAngle, checkResultsData, null, null);
						}
					}
				}
				else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.Welds)
				{
					// The weld map is built with or without the Smart evaluation mode, matching
					// the setup, so the selected id resolves against the same keys the results
					// use.
					if (ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetUniqueIdWelds(ConnectionModel.Welds, ConnectionAnalysisSetup.WeldEvaluationData == WeldEvaluation.Smart).TryGetValue(drawingSetup.ActualItemTable, out var weld) && checkResultsData.Welds.TryGetValue(drawingSetup.ActualItemTable, out var weldResults))
					{
						SyneLin.Connections.Model.IConnectedBeam beam = null;
						SyneLin.Connections.Model.IPlate platerod = null;
						// The weld's first connected part serves as the plate unless GetRODparts
						// reports rod parts, in which case the plate it returns is used. If
						// neither is a plate, nothing is drawn.
						bool rodParts = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetRODparts(weld, ref beam, ref platerod);
						SyneLin.Connections.Model.IPlate weldPlate = weld.ConnectedParts[0] as SyneLin.Connections.Model.IPlate;
						if (rodParts)
						{
							weldPlate = platerod;
						}
						if (weldPlate != null)
						{
							SyneLin.ResultsConnectionPresenter.SlabPresenterFEM weldPlateIsobands = GetIsobandElement(weldPlate);
							// Only welds for which Space3DWeld is false are drawn on the plate;
							// otherwise the scene stays empty.
							if (!Space3DWeld(weldResults.Items, weldPlate))
							{
								double weldPlateAngle = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.CalculatePlateAngle(weldPlate);
								scene2D = GetDetailContent(weldPlateIsobands, -1, weldResults.Items, null, drawWelds: false, drawBolts: false, weldPlateAngle, checkResultsData, null, null);
							}
						}
					}
				}
				else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.Bolts || drawingSetup.SelectedTable == CheckSetupData.TypeTable.Connector || drawingSetup.SelectedTable == CheckSetupData.TypeTable.AnchReinforced || drawingSetup.SelectedTable == CheckSetupData.TypeTable.Anchors)
				{
					if (checkResultsData != null)
					{
						// Builds load-case force vectors per fastener id. Anchor tension and
						// compression maps are merged by key, and because First keeps the Concat
						// order, a tension entry wins. For example, id 7 present in both maps
						// keeps its tension vector.
						IDictionary<int, Vector3D> loadBolts = CheckDispatcher.GetLoadBolts(checkResultsData.Bolts, drawSetup.ActualIdLoadCase);
						IDictionary<int, Vector3D> loadBoltsAnchor = CheckDispatcher.GetLoadBolts(checkResultsData.BoltsAnchor, drawSetup.ActualIdLoadCase);
						IDictionary<int, Vector3D> loadPreBolts = CheckDispatcher.GetLoadBolts(checkResultsData.PreBolts, drawSetup.ActualIdLoadCase);
						IDictionary<int, Vector3D> loadBoltsAnchorCompression = CheckDispatcher.GetLoadBolts(checkResultsData.BoltsAnchorCompression, drawSetup.ActualIdLoadCase);
						IDictionary<int, Vector3D> dictionary = (from d in loadBoltsAnchor.Concat(loadBoltsAnchorCompression)
							group d by d.Key into d
							select d).ToDictionary((IGrouping<int, KeyValuePair<int, Vector3D>> d) => d.Key, (IGrouping<int, KeyValuePair<int, Vector3D>> d) => d.First().Value);
						foreach (KeyValuePair<int, SyneLin.Connections.Model.IFastenerGrid> connectorGrid in ConnectionModel.ConnectorGrids)
						{
							foreach (SyneLin.Connections.Model.IConnector connector in connectorGrid.Value.Fasteners)
							{
								// Skips fasteners other than the selected one, and grids with no
								// connected parts.
								if (connector.UniqueId != drawingSetup.ActualItemTable || connectorGrid.Value.ConnectedParts.Count <= 0)
								{
									continue;
								}
								SyneLin.Connections.Model.IAnchorGrid anchorGrid = connectorGrid.Value as SyneLin.Connections.Model.IAnchorGrid;
								// For anchor grids, a base plate from the foundation is preferred,
								// with AnchorBasePlate as the fallback. If the selected anchor has
								// no tension entry, the break leaves the inner loop without a
								// scene, and the outer loop still visits the remaining grids.
								if (anchorGrid != null)
								{
									SyneLin.Connections.Model.IPlate basePlate = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.AnchorBasePlateFoundation(anchorGrid);
									if (basePlate == null)
									{
										basePlate = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.AnchorBasePlate(anchorGrid);
									}
									SyneLin.ResultsConnectionPresenter.SlabPresenterFEM basePlateIsobands = GetIsobandElement(basePlate);
									double basePlateAngle = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.CalculatePlateAngle(basePlate);
									if (!loadBoltsAnchor.ContainsKey(connector.UniqueId))
									{
										break;
									}
									// Anchor details draw welds and receive the merged
									// tension/compression map, with bolt forces shown per
									// drawSetup.BoltForces.
									scene2D = GetDetailContent(basePlateIsobands, connector.UniqueId, null, dictionary, drawWelds: true, drawSetup.BoltForces, basePlateAngle, checkResultsData, null, null);
									break;
								}
								// Other grids are drawn on their 2D presentation plate. When the
								// bolt grid's interaction is Follow, the pre-bolt forces are shown
								// instead of the plain bolt forces.
								SyneLin.Connections.Model.IPlate gridPlate = SyneLin.ResultsConnectionPresenter.SlabPresenterFEM.Plate2DPresentation(connectorGrid.Value);
								SyneLin.Connections.Model.IBoltGrid boltGrid = connectorGrid.Value as SyneLin.Connections.Model.IBoltGrid;
								SyneLin.ResultsConnectionPresenter.SlabPresenterFEM gridPlateIsobands = GetIsobandElement(gridPlate);
								double gridPlateAngle = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.CalculatePlateAngle(gridPlate);
								scene2D = GetDetailContent(gridPlateIsobands, connector.UniqueId, null, (boltGrid.ApplyInteractionBolt == BoltShearType.Follow) ? loadPreBolts : loadBolts, drawWelds: false, drawSetup.BoltForces, gridPlateAngle, checkResultsData, null, null);
								// This break ends only the fastener loop of the current grid.
								break;
							}
						}
					}
				}
				else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.TimberBolts)
				{
					if (checkResultsData != null)
					{
						IDictionary<int, Vector3D> loadBoltsTimber = CheckDispatcher.GetLoadBolts(checkResultsData.BoltCheckResDataTimbers, drawSetup.ActualIdLoadCase);
						// Only bolt grids that IsTimberGrid accepts are considered. There is no
						// break here, so a later matching fastener would replace an earlier scene.
						foreach (SyneLin.Connections.Model.IBoltGrid timberGrid in ConnectionModel.ConnectorGrids.Values.OfType<SyneLin.Connections.Model.IBoltGrid>())
						{
							if (!AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.IsTimberGrid(timberGrid))
							{
								continue;
							}
							foreach (SyneLin.Connections.Model.IConnector fastener in timberGrid.Fasteners)
							{
								if (fastener.UniqueId == drawingSetup.ActualItemTable && timberGrid.ConnectedParts.Count > 0)
								{
									SyneLin.Connections.Model.IPlate timberPlate = SyneLin.ResultsConnectionPresenter.SlabPresenterFEM.Plate2DPresentation(timberGrid);
									SyneLin.ResultsConnectionPresenter.SlabPresenterFEM timberPlateIsobands = GetIsobandElement(timberPlate);
									double timberPlateAngle = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.CalculatePlateAngle(timberPlate);
									scene2D = GetDetailContent(timberPlateIsobands, fastener.UniqueId, null, loadBoltsTimber, drawWelds: false, drawSetup.BoltForces, timberPlateAngle, checkResultsData, null, null);
								}
							}
						}
					}
				}
				else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.Block)
				{
					// Walks the concrete blocks with their anchor grids until the selected block
					// is found. If that block has no results, the loop stops and the scene stays
					// empty.
					foreach (KeyValuePair<SyneLin.Connections.Model.IConcreteBlock, IList<SyneLin.Connections.Model.IAnchorGrid>> anchoringBlock in ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.AnchoringBlocks(ConnectionModel))
					{
						if (anchoringBlock.Key.UniqueId != drawingSetup.ActualItemTable)
						{
							continue;
						}
						if (!checkResultsData.ConcreteBlocks.TryGetValue(anchoringBlock.Key.UniqueId, out var blockResults))
						{
							break;
						}
						// The first grid's base plate LCS is the view frame for the block outline
						// and for every isoband below, so all the drawings line up.
						IMatrix44 lCS = anchoringBlock.Value.FirstOrDefault().BasePlate.LCS;
						SyneLin.ResultsConnectionPresenter.SlabPresenterFEM.AddPolyLine(scene2D, anchoringBlock.Key.Geometry.Outline, lCS as Matrix44);
						foreach (SyneLin.Connections.Model.IAnchorGrid anchorGrid in anchoringBlock.Value)
						{
							if (anchorGrid.BasePlate == null)
							{
								continue;
							}
							SyneLin.ResultsConnectionPresenter.SlabPresenterFEM anchorPlateIsobands = GetIsobandElement(anchorGrid.BasePlate);
							// If the analysis model maps the block id to its own element, that
							// element's isobands replace the base plate's.
							if (conItemFEM.AnalysisModel.MapCrtBlock.TryGetValue(anchoringBlock.Key.UniqueId, out var crtBlockId))
							{
								anchorPlateIsobands = GetIsobandElement(crtBlockId);
							}
							anchorPlateIsobands.ViewLCS = lCS;
							Scene2D blockDetail = GetDetailContent(anchorPlateIsobands, -1, null, null, drawWelds: false, drawBolts: false, 0.0, checkResultsData, blockResults, anchorGrid.BasePlate);
							scene2D.AddBlockInsert(blockDetail, 1.0, 0.0, new System.Windows.Point(0.0, 0.0));
							// Under ACI, when an effective area exists for this base plate, only
							// that area is drawn and the stress-file path is skipped. The
							// direction is +1 when plate and block share a direction and -1
							// otherwise.
							if (blockResults.EffAreaOfBasePlates.ContainsKey(anchorGrid.BasePlate.UniqueId) && DataWs.HeaderData.DesignCode == CodeType.ACI)
							{
								short direction = (short)(AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.CommonDirrection(anchorGrid.BasePlate, anchoringBlock.Key) ? 1 : (-1));
								Scene2D block = anchorPlateIsobands.DrawEffArea(blockResults.AddBearingWidth, blockResults.Aeff, blockResults.EffAreaOfBasePlates[anchorGrid.BasePlate.UniqueId], anchorGrid.BasePlate, direction);
								scene2D.AddBlockInsert(block, 1.0, 0.0, new System.Windows.Point(0.0, 0.0));
								continue;
							}
							// Otherwise the foundation stress files are opened and the contact
							// stress border is found with a threshold of 0.001. Under AISC the
							// setup coefficient is used as the threshold instead. With the
							// compression centre, a code-specific calculator then derives the
							// supporting regions.
							SolverK2Files solverK2Files = new SolverK2Files();
							solverK2Files.OpenFondationStressFiles(conItemFEM.AnalysisModel);
							IList<SyneLin.Connections.Model.IPlate> basePlates = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.BasePlates(anchoringBlock.Value);
							double effStressCoeff = 0.001;
							if (DataWs.HeaderData.DesignCode == CodeType.AISC)
							{
								effStressCoeff = ConnectionAnalysisSetup.EffectiveAreaStressCoeffAISC;
							}
							IDictionary<int, IList<CI.Geometry2D.IRegion2D>> contactStressBorder = CheckDispatcher.GetContactStressBorder(solverK2Files, conItemFEM.AnalysisModel, anchoringBlock.Key.UniqueId, basePlates, effStressCoeff);
							System.Windows.Media.Media3D.Point3D crtCompressionCenter = CheckDispatcher.GetCrtCompressionCenter(basePlates, anchoringBlock.Key.LCS, conItemFEM.AnalysisModel);
							CrtBlockSupportAreaResults calculate = new SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreasCalculationWrapper(new PrideZa.ConnectionPlugIn.CodeObjFactory(checkResultsData.CodeType).GetCrtBlockSupportAreaCalculator()).Calculate(contactStressBorder, anchorGrid.ConcreteBlock, crtCompressionCenter, basePlates.FirstOrDefault(), ConnectionModel, ConnectionAnalysisSetup);
							// Support areas are drawn only when regions were found. AISC uses the
							// effective-area variant, which needs this plate's entry in
							// EffAreaOfBasePlates.
							if (calculate.SupportingRegions != null)
							{
								if (DataWs.HeaderData.DesignCode == CodeType.AISC)
								{
									Scene2D stressCoeffAreas = anchorPlateIsobands.DrawSupportAreasEffAreaStressCoeff(anchorGrid, crtCompressionCenter, calculate.SupportingRegions, checkResultsData.CodeType, blockResults.EffAreaOfBasePlates[anchorGrid.BasePlate.UniqueId]);
									scene2D.AddBlockInsert(stressCoeffAreas, 1.0, 0.0, new System.Windows.Point(0.0, 0.0));
								}
								else
								{
									Scene2D supportAreas = anchorPlateIsobands.DrawSupportAreas(anchorGrid, crtCompressionCenter, calculate.SupportingRegions, checkResultsData.CodeType);
									scene2D.AddBlockInsert(supportAreas, 1.0, 0.0, new System.Windows.Point(0.0, 0.0));
								}
							}
							// The stress files are closed after each grid, whether or not regions
							// were drawn.
							solverK2Files.CloseFondationStressFiles();
						}
						// Only the selected block is processed, so the loop ends here.
						break;
					}
				}
				else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.FatigueCranes)
				{
					// Draws the crane fatigue stress diagram with a normal-stress caption stacked
					// horizontally beside it at an offset of -0.01. The active results property is
					// saved before the diagram calls and put back afterwards, so whatever those
					// calls set does not persist.
					scene2D.ClearItems();
					if (checkResultsData.FatigueChecks.TryGetValue(drawingSetup.ActualItemTable, out var fatigueResults))
					{
						double stackOffset = -0.01;
						double descriptionHeight = -0.003;
						Scene2D diagramScene = new Scene2D();
						List<int> diagramSeries = new List<int> { 0 };
						IResultsProperty actResultsProp = ResultsData.ResultsSettings.ActResultsProp;
						IResultsBeamDrawData3D grapStressDiagram = ConItemWeldPresentation.GetGrapStressDiagram(fatigueResults.StressDiagram, 3);
						ConItemWeldPresentation.CalcScaleStressDiagrams(fatigueResults.StressDiagram, grapStressDiagram);
						ConItemWeldPresentation.FillSceneGrapStressDiagrams(grapStressDiagram, diagramScene, diagramSeries);
						Scene2D sceneDescriptions = GetSceneDescriptions(ConModeler.Properties.Resources.NormalStress, descriptionHeight, diagramScene.Bounds.Left);
						IList<Scene2D> stackBlocks = new List<Scene2D>();
						stackBlocks.Add(diagramScene);
						stackBlocks.Add(sceneDescriptions);
						scene2D.AddBlockInsertStack(stackBlocks, 0.0, new System.Windows.Point(0.0, 0.0), stackOffset, Scene2D.BlockInsertStack.Orientation.Horizontal, null);
						ResultsData.ResultsSettings.ActResultsProp = actResultsProp;
					}
				}
				else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.FatigueSections)
				{
					// Same layout and property restore as the crane fatigue branch, fed by the
					// section fatigue results.
					scene2D.ClearItems();
					if (checkResultsData.FatigueSectionsChecks.TryGetValue(drawingSetup.ActualItemTable, out var fatigueSectionResults))
					{
						double stackOffset = -0.01;
						double descriptionHeight = -0.003;
						Scene2D diagramScene = new Scene2D();
						List<int> diagramSeries = new List<int> { 0 };
						IResultsProperty actResultsProp = ResultsData.ResultsSettings.ActResultsProp;
						IResultsBeamDrawData3D grapStressDiagram = ConItemWeldPresentation.GetGrapStressDiagram(fatigueSectionResults.StressDiagram, 3);
						ConItemWeldPresentation.CalcScaleStressDiagrams(fatigueSectionResults.StressDiagram, grapStressDiagram);
						ConItemWeldPresentation.FillSceneGrapStressDiagrams(grapStressDiagram, diagramScene, diagramSeries);
						Scene2D sceneDescriptions = GetSceneDescriptions(ConModeler.Properties.Resources.NormalStress, descriptionHeight, diagramScene.Bounds.Left);
						IList<Scene2D> stackBlocks = new List<Scene2D>();
						stackBlocks.Add(diagramScene);
						stackBlocks.Add(sceneDescriptions);
						scene2D.AddBlockInsertStack(stackBlocks, 0.0, new System.Windows.Point(0.0, 0.0), stackOffset, Scene2D.BlockInsertStack.Orientation.Horizontal, null);
						ResultsData.ResultsSettings.ActResultsProp = actResultsProp;
					}
				}
			}
			// Every return path, including an empty scene, gets the default coordinate setup.
			scene2D.Coordinate = new Scene2D.CoordinateSetup
			{
				Coordinate = Scene2D.TypeCoordinate.Default
			};
			return scene2D;
		}

		/// <summary>
		/// Only the mesh flag is copied, and only when results and their settings exist.
		/// </summary>
		private void SetDrawingData(ConnectionDrawingSetup drawSetup)
		{
			if (ResultsData != null && ResultsData.ResultsSettings != null)
			{
				ResultsData.ResultsSettings.ResultsSettingsGlobal.DrawMesh = drawSetup.DrawMesh;
			}
		}

		/// <summary>
		/// Returns null when there is no capacity map or no entry for the selected item. The title
		/// fills the total-capacity resource with an empty argument and appends the entry's load
		/// case.
		/// </summary>
		public SyneLin.Controls.CartesianChart.Model.CartesianChartModel TotalCapacityChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData)
		{
			if (checkResultsData.TotalCapacity != null && checkResultsData.TotalCapacity.TryGetValue(drawingSetup.ActualItemTable, out var capacityResult))
			{
				return ConnectionPlugIn.Tasks._04_Check.StiffnessChartModelFactory.CreateCapacityDiagram($"{string.Format(Properties.Resources.AnalysisType_TotalCapacity, "")}, {capacityResult.LoadCase}", capacityResult);
			}
			return null;
		}
	}
}
