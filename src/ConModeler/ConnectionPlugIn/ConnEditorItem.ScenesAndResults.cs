/*
 * Produces the data and 2D legend scenes that this connection editor shows outside the 3D model.
 * It turns model entities such as welds into CMEntityInfo descriptions, builds a browser template
 * string with an optional preview image, and draws legends for analysis results and fatigue
 * checks. LegendScene calls SetCalcCaseData and then LoadResults, which keeps the last
 * presentation, node/element choice, load case and result type in fields so results are reloaded
 * only when one of them changes. The WriteData_* handlers react to recorded workspace writes by
 * resetting cached persistence data and then regenerating the connection.
 */
using CI.ApplicationSettings.PreDesign;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using CI.SceneDrw2D;
using GALVENO.UI.Common;
using PrideZa.ConnectionBasicTypes.Data;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.Service.Results;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.Tools;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Topology;
using SyneLin.ConnectionService;
using SyneLin.PictureGallery;
using SyneLin.PictureGallery.Model;
using SyneLin.ResultsConnectionPresenter;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using Unity;
using ConnectionPartType = SyneLin.Connections.Data.ConnectionPartType;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Reperzentuje jednu editaciu
	/// </summary>
	public partial class ConnEditorItem : IConnEditorItem, IDisposable, IConnectionEditorContext, IConnectionDataRepository
	{
		/// <summary>
		/// Keeps input order and skips each entity for which GetCMEntityProperties returns null, so
		/// the result can be shorter than the input; an empty input gives an empty list.
		/// </summary>
		public IEnumerable<CMEntityInfo> GetCMEntityPropertiesList(IEnumerable<IModelItem> entities)
		{
			var retval = new List<CMEntityInfo>();
			foreach (var eItem in entities)
			{
				CMEntityInfo cmInfo = GetCMEntityProperties(eItem);
				if (cmInfo != null)
				{
					retval.Add(cmInfo);
				}
			}

			return retval;
		}

		/// <summary>
		/// Without a pre-design service there are no user settings to read, so no rounding is
		/// reported.
		/// </summary>
		public PreferredRounding GetPreferredRounding()
		{
			if (preDesignService == null)
			{
				return PreferredRounding.None;
			}

			return preDesignService.PreDesignSettings.PreferredRounding;
		}

		/// <summary>
		/// Builds the description of one weld: a display name, a one-line material and size text,
		/// operation and unique ids, and an entry for each of its two connected parts.
		/// </summary>
		private CMEntityInfo GetWeldInfo(IWeld wld)
		{
			var retval = new CMEntityInfo
			{
				EntityType = DataContract.EntityType.Weld,
				Name = wld.Name,
				Id = wld.Id,
			};

			var weldName = wld.Name;
			// An unnamed weld is shown as the weld caption followed by the name of the operation
			// whose Id matches OperationId in parentheses; when no operation matches, the
			// parentheses stay empty.
			if (string.IsNullOrWhiteSpace(wld.Name))
			{
				weldName = Properties.Resources.WeldCaption;
				var weldOperation = DataWs.OpCommands.Values.FirstOrDefault(op => op.Id == wld.OperationId);
				weldName += " (" + ((weldOperation == null) ? string.Empty : weldOperation.Name) + ")";
			}

			// Stays empty when the weld has no material, so the description still formats.
			var material = string.Empty;
			if (wld?.Material != null)
			{
				material = wld.Material.Name;
			}

			var thicknessConverter = new CI.Common.UnitConverters.ThicknessUnitConverter();
			// Design codes that describe welds by leg size get size·2/√2 = size·√2, with the
			// caption switched to match; for example a size of 0.005 is shown as about 0.00707.
			var weldSize = CountrySpecificHelper.LegSizeForWeldThickness(DataWs.HeaderData.DesignCode) ? wld.Size * 2 / Math.Sqrt(2) : wld.Size;
			var thicknessCaption = CountrySpecificHelper.LegSizeForWeldThickness(DataWs.HeaderData.DesignCode) ? Properties.Resources.LegSize : Properties.Resources.ThicknessCaption;
			// The converter is called twice with the current UI culture: once for the value and
			// once with the "signOnly" parameter, whose text follows the value.
			retval.Description = string.Format("{0}:{1} {2}, {3} {4} {5}", weldName, Properties.Resources.MaterialCaption, material, thicknessCaption, thicknessConverter.Convert(weldSize, typeof(string), null, Thread.CurrentThread.CurrentUICulture), thicknessConverter.Convert(weldSize, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture));

			retval.OperationID = wld.OperationId;
			retval.UniqueID = wld.UniqueId;

			// Capacity two matches the two connected-part slots; a null slot adds no entry, so the
			// list holds zero, one or two items.
			retval.AssociatedEntities = new List<CMEntityInfo>(2);
			// Reads ConnectedParts at indexes 0 and 1, so the array needs at least two elements. A
			// part that is neither plate nor beam is still added with default entity values.
			if (wld.ConnectedParts[0] != null)
			{
				var part = wld.ConnectedParts[0];
				var temp = new CMEntityInfo();
				if (part is IPlate)
				{
					temp.EntityType = DataContract.EntityType.Plate;
					// Plates carry their part type but no operation id.
					temp.PartType = (part as IPlate)?.PartType ?? ConnectionPartType.Other;
				}
				else if (part is IConnectedBeam)
				{
					temp.EntityType = DataContract.EntityType.Beam;
					// Beams carry the operation that created them, with 0 when it is missing, and
					// part type Other.
					temp.OperationID = (part as IConnectedBeam)?.OperationId ?? 0;
					temp.PartType = ConnectionPartType.Other;
				}

				retval.AssociatedEntities.Add(temp);
			}

			// The second slot is handled exactly like the first.
			if (wld.ConnectedParts[1] != null)
			{
				var part = wld.ConnectedParts[1];
				var temp = new CMEntityInfo();
				if (part is IPlate)
				{
					temp.EntityType = DataContract.EntityType.Plate;
					temp.PartType = (part as IPlate)?.PartType ?? ConnectionPartType.Other;
				}
				else if (part is IConnectedBeam)
				{
					temp.EntityType = DataContract.EntityType.Beam;
					temp.OperationID = (part as IConnectedBeam)?.OperationId ?? 0;
					temp.PartType = ConnectionPartType.Other;
				}

				retval.AssociatedEntities.Add(temp);
			}

			return retval;
		}

		public IEnumerable<IModelItem> ParseSelectionList(IEnumerable<SelectOpCmdWithFilterSwitchProp> selection)
		{
			// Resolves the selection against this editor's connection model.
			return ConnEditorItemsTools.ParseSelectionList(selection, ConnectionModel);
		}

		/// <summary>
		/// Returns a template string together with PNG-based picture bytes, or (null, null) when no
		/// template could be built; the bytes are null when no viewport is passed.
		/// </summary>
		public (string brwsTemplate, byte[] bitmap) CreateConnectionBrowserTemplate(IViewport viewPort, bool sortMembers = true)
		{
			var modelOnlyBeams = ConItemModel.CreateConModelOnlyBeams();
			// The template combines a beams-only copy of the model with the full connection model,
			// the workspace parameters and their links to the model.
			var wsTempl = new ConnectionTemplateFactory(new ConTypologyFactory(), new ConnectionTopologyFactory()).CreateTemplateAsString(ConnectionOperations.ConnectionData,
				modelOnlyBeams, ConItemModel.ConnectionModel, 31, DataWs.Parameters, DataWs.ParamModelLinks, sortMembers);
			if (string.IsNullOrEmpty(wsTempl))
			{
				return (null, null);
			}

			// bitmap from viewPort
			byte[] data = null;
			// Without a viewport only the template is returned.
			if (viewPort != null)
			{
				using (var imageStream = new MemoryStream())
				{
					// The gallery item is set up for the picture: no loads, labels, beam axes,
					// bolt forces or clipping box, perspective projection, the typical scene view,
					// the FEM model presentation and no transparency.
					var pictureGalleryController = GetPictureGalleryController();
					var pictureGalleryItem = pictureGalleryController.GetFactory().CreateItem();
					pictureGalleryItem.PresenterID = GallerySupportForConnection.registrationID;

					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "DrawingSetup.ActualViewType",
						Value = default(TaskIdent).ToString(),
						ValueType = typeof(string).ToString()
					});
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "DrawingSetup.DisplayLoad",
						Value = false,
						ValueType = typeof(bool).ToString()
					});
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "DrawingSetup.DisplayMemberLabel",
						Value = false,
						ValueType = typeof(bool).ToString()
					});
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "DrawingSetup.DisplayPlateLabel",
						Value = false,
						ValueType = typeof(bool).ToString()
					});
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "DrawingSetup.DrawBeamLCS",
						Value = false,
						ValueType = typeof(bool).ToString()
					});
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "DrawingSetup.PerspectiveProjection",
						Value = true,
						ValueType = typeof(bool).ToString()
					});
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "DrawingSetup.SceneView",
						Value = eSceneView.Typical.ToString(),
						ValueType = typeof(string).ToString()
					});
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "DrawingSetup.SelectedPresentation",
						Value = eSelectedPresentation.FemModel.ToString(),
						ValueType = typeof(string).ToString()
					});
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "DrawingSetup.Transparency",
						Value = eConnectionTransparency.None.ToString(),
						ValueType = typeof(string).ToString()
					});
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "DrawingSetup.BoltForces",
						Value = false,
						ValueType = typeof(bool).ToString()
					});
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "DrawingSetup.IsClippingBox",
						Value = false,
						ValueType = typeof(bool).ToString()
					});
					// camera setup
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "Viewport.DisplayTypeMode",
						Value = 2,
						ValueType = typeof(int).ToString()
					});
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "Viewport.CameraProjectionType",
						Value = 1,
						ValueType = typeof(int).ToString()
					});
					pictureGalleryItem.Setup.Add(new SetupItem()
					{
						Key = "Viewport.TypeOfView",
						Value = 8,
						ValueType = typeof(int).ToString()
					});

					// The gallery presenter writes into imageStream first and the PNG is saved
					// into the same stream after it, so data holds everything both wrote.
					pictureGalleryController.GetPresenter(pictureGalleryItem.PresenterID).First().CreatePicture(imageStream, pictureGalleryItem, null, 1, null);

					// The viewport is rendered at 1000×1000 and reduced to 400×400; the using
					// block disposes the resized bitmap after saving.
					using (var bmp = BitmapHelper.ResizeBitmap(viewPort.RenderToBitmap(1000, 1000), new Size(400, 400)))
					{
						bmp.Save(imageStream, ImageFormat.Png);
					}

					data = imageStream.ToArray();
				}
			}

			return (wsTempl, data);
		}

		/// <summary>
		/// Wraps myCanZoomAll; WriteData_Geometry sets it to true when operation commands are added
		/// or updated.
		/// </summary>
		public bool CanZommAll
		{
			get { return myCanZoomAll; }

			set
			{
				myCanZoomAll = value;
			}
		}

		/// <summary>
		/// Fills a command argument with a newly resolved IConnectionOperations and the workspace
		/// data limited to the given operation ids, runs the command in the script context, and
		/// returns the model built on that operations instance.
		/// </summary>
		public IConnectionModel CreateConnectionModel(List<int> operationsfilter, ConnectionDrawingSetup drawSetup)
		{
			var cmd = new CreateConnectionModelCommandArg();
			cmd.ConnectionOperations = Owner.Container.Resolve<IConnectionOperations>();
			cmd.LibCmdFactory = Owner.LibCmdFactory;
			cmd.WsData = DataWs;
			cmd.OperationCommandsFilter = operationsfilter;
			ConnItemPersitence.Container.Resolve<CreateConnectionModelCommand>().Create(ScriptContext, cmd);

			return cmd.ConnectionOperations.ConnectionModel;
		}

		/// <summary>
		/// Return scene for connection
		/// </summary>
		/// <returns></returns>
		public Scene2D LegendScene(ConnectionDrawingSetup drawingSetup, CheckSetupData setup, CheckResultsData checkResultsData)
		{
			// Results in an empty scene unless analysis results exist for the current load case;
			// the early returns below also skip the coordinate setup at the end.
			var retval = new Scene2D();
			if (ConItemChecks.AnalysisResultsReady(drawingSetup.ActualIdLoadCase))
			{
				// The detailed rebar presentation has no legend.
				if (drawingSetup.SelectedPresentation == eSelectedPresentation.DetailRebarModel)
				{
					return retval;
				}

				var checkSetupData = setup;
				// An analysis model with no nodes has nothing to show.
				if (!AnalysisModel.Nodes.Any())
				{
					return retval;
				}

				// Legends are drawn only when the transparent presentation is selected.
				if (drawingSetup.Transparency != eConnectionTransparency.Transparent)
				{
					return retval;
				}

				// With the directional method the fatigue weld legend shows only the equivalent
				// stress diagram (check 3); otherwise it also shows checks 0, 1 and 2.
				if (this.ConnectionAnalysisSetup.WeldEvaluationData == WeldEvaluation.DirectionalMethod)
				{
					if (checkResultsData != null && checkSetupData.SelectedTable == CheckSetupData.TypeTable.Welds && drawingSetup.ActualTaskID == ConnectionPlugIn.TaskIdent.Fatigue)
					{
						retval.ClearItems();
						IWeld weld;
						// Welds are looked up by unique id; inside this branch the directional
						// flag passed in is always true.
						var visioWeld = ConnectionModelHelper.GetUniqueIdWelds(ConnectionModel.Welds, this.ConnectionAnalysisSetup.WeldEvaluationData == WeldEvaluation.DirectionalMethod);
						if (visioWeld.TryGetValue(checkSetupData.ActualItemTable, out weld))
						{
							double weldDiagramOffset = -0.002;
							// When there is no check result for the selected weld, the scene stays
							// empty.
							if (checkResultsData.Welds.TryGetValue(checkSetupData.ActualItemTable, out var weldCheckResult))
							{
								var actResultProp = ResultsData.ResultsSettings.ActResultsProp;

								var listWeldDiagram = new List<Tuple<Scene2D, double, IResultsBeamDrawData3D>>();
								var equivalentCheckNumber = new List<int> { 3 };
								// The three calls must run in this order: they create the diagram
								// entries, compute their scale, then fill their scenes, each
								// working on listWeldDiagram in place.
								ConItemWeldPresentation.GetGraphWeldDiagrams(weldCheckResult, listWeldDiagram, equivalentCheckNumber);
								ConItemWeldPresentation.CalcScaleWeldDiagrams(weldCheckResult, listWeldDiagram, equivalentCheckNumber);
								ConItemWeldPresentation.FillSceneGetGraphWeldDiagrams(weldCheckResult, listWeldDiagram, equivalentCheckNumber);

								// The legend is sized to the width of the first diagram, so at
								// least one diagram must have been produced.
								var legend = GetSceneDescriptions(Properties.Resources.EquivalentStress, weldDiagramOffset, listWeldDiagram[0].Item1.Bounds.Width);
								var infoOffset = -0.01;

								var elements = new List<Scene2D>();
								elements.Add(listWeldDiagram[0].Item1);
								elements.Add(legend);

								// The diagram and its legend are stacked vertically, spaced by
								// infoOffset.
								retval.AddBlockInsertStack(elements, 0, new System.Windows.Point(0, 0), infoOffset, Scene2D.BlockInsertStack.Orientation.Vertical, null);

								// Puts back the active result property read before the diagram
								// calls.
								ResultsData.ResultsSettings.ActResultsProp = actResultProp;
							}
						}
					}
					else
					{
						// intial setup and loading of data
						SetCalcCaseData(drawingSetup);

						// Runs after SetCalcCaseData so the results are loaded for the load case
						// that was just set.
						LoadResults(drawingSetup, setup);

						// Only presentation values 1 to 99 get a color spectrum; 0 and values of
						// 100 or more leave the scene empty.
						if ((int)drawingSetup.SelectedPresentation > 0 && (int)drawingSetup.SelectedPresentation < 100)
						{
							retval = SpectrumPresenter.CreateColorSpectrum(ResultsData, " ");
						}
					}
				}
				else
				{
					if (checkResultsData != null && checkSetupData.SelectedTable == CheckSetupData.TypeTable.Welds && drawingSetup.ActualTaskID == ConnectionPlugIn.TaskIdent.Fatigue)
					{
						IWeld weld;
						var visioWeld = ConnectionModelHelper.GetUniqueIdWelds(ConnectionModel.Welds, this.ConnectionAnalysisSetup.WeldEvaluationData == WeldEvaluation.DirectionalMethod);
						if (visioWeld.TryGetValue(checkSetupData.ActualItemTable, out weld))
						{
							double weldDiagramOffset = -0.0025;

							if (checkResultsData.Welds.TryGetValue(checkSetupData.ActualItemTable, out var weldCheckResult))
							{
								var actResultProp = ResultsData.ResultsSettings.ActResultsProp;

								var listWeldDiagram = new List<Tuple<Scene2D, double, IResultsBeamDrawData3D>>();
								// Checks 0, 1 and 2 share one scale and layout, and the equivalent
								// check 3 is built separately in a second list.
								var checkNumbers = new List<int> { 0, 1, 2 };
								ConItemWeldPresentation.GetGraphWeldDiagrams(weldCheckResult, listWeldDiagram, checkNumbers);
								ConItemWeldPresentation.CalcScaleWeldDiagrams(weldCheckResult, listWeldDiagram, checkNumbers);
								ConItemWeldPresentation.FillSceneGetGraphWeldDiagrams(weldCheckResult, listWeldDiagram, checkNumbers);

								var listWeldDiagram2 = new List<Tuple<Scene2D, double, IResultsBeamDrawData3D>>();
								var equivalentCheckNumber = new List<int> { 3 };
								ConItemWeldPresentation.GetGraphWeldDiagrams(weldCheckResult, listWeldDiagram2, equivalentCheckNumber);
								ConItemWeldPresentation.CalcScaleWeldDiagrams(weldCheckResult, listWeldDiagram2, equivalentCheckNumber);
								ConItemWeldPresentation.FillSceneGetGraphWeldDiagrams(weldCheckResult, listWeldDiagram2, equivalentCheckNumber);

								// The intensity legend comes from GetSceneDescriptionf and the
								// stress legend from GetSceneDescriptions, both sized to the first
								// diagram's width.
								var legend = GetSceneDescriptionf(Properties.Resources.WeldIntensity, weldDiagramOffset, listWeldDiagram[0].Item1.Bounds.Width);
								var legend2 = GetSceneDescriptions(Properties.Resources.EquivalentStress, weldDiagramOffset, listWeldDiagram[0].Item1.Bounds.Width);
								var weldTablesOffset = -0.001;

								var elements = new List<Scene2D>();
								// Under Norm005_2024 the equivalent stress diagram and its legend
								// are left out.
								if (this.DataWs.HeaderData.DesignCode != CodeType.Norm005_2024)
								{
									elements.Add(listWeldDiagram2[0].Item1);
									elements.Add(legend2);
								}

								// Diagrams are added from index 2 down to 0, so listWeldDiagram
								// must hold three entries, and the intensity legend is added last.
								elements.Add(listWeldDiagram[2].Item1);
								elements.Add(listWeldDiagram[1].Item1);
								elements.Add(listWeldDiagram[0].Item1);
								elements.Add(legend);

								retval.AddBlockInsertStack(elements, 0, new System.Windows.Point(0, 0), weldTablesOffset, Scene2D.BlockInsertStack.Orientation.Vertical, null);
								// Puts back the active result property read before the diagram
								// calls.
								ResultsData.ResultsSettings.ActResultsProp = actResultProp;
							}
						}
					}
					else
					{
						// intial setup and loading of data
						SetCalcCaseData(drawingSetup);

						LoadResults(drawingSetup, setup);

						if ((int)drawingSetup.SelectedPresentation > 0 && (int)drawingSetup.SelectedPresentation < 100)
						{
							retval = SpectrumPresenter.CreateColorSpectrum(ResultsData, null);
						}
					}
				}

				// Fatigue bar and section tables replace whatever the branches above drew; when
				// the selected item has no result, the scene stays empty.
				if (checkResultsData != null && drawingSetup.ActualTaskID == ConnectionPlugIn.TaskIdent.Fatigue && setup.SelectedTable == CheckSetupData.TypeTable.BarsFatigue)
				{
					retval.ClearItems();
					if (checkResultsData.FatigueChecks.TryGetValue(checkSetupData.ActualItemTable, out var fatigueCheckResult))
					{
						var fatChecksOffset = -0.01;
						var stressDiagramOffset = -0.003;
						var stressDiagram = new Scene2D();
						var stressDiagramNumber = new List<int> { 0 };
						var actResultProp = ResultsData.ResultsSettings.ActResultsProp;

						// Builds a single shear stress diagram from the tau data; the legend is
						// placed using the diagram's left bound, not its width.
						var diagramData = ConItemWeldPresentation.GetGrapStressDiagram(fatigueCheckResult.StressDiagramTau, 3);
						ConItemWeldPresentation.CalcScaleStressDiagrams(fatigueCheckResult.StressDiagramTau, diagramData);
						ConItemWeldPresentation.FillSceneGrapStressDiagrams(diagramData, stressDiagram, stressDiagramNumber);

						var legMark = GetSceneDescriptions(Properties.Resources.ShearStress, stressDiagramOffset, stressDiagram.Bounds.Left);

						var elements = new List<Scene2D>();
						elements.Add(stressDiagram);
						elements.Add(legMark);

						retval.AddBlockInsertStack(elements, 0, new System.Windows.Point(0, 0), fatChecksOffset, Scene2D.BlockInsertStack.Orientation.Vertical, null);
						// Puts back the active result property read before the diagram calls.
						ResultsData.ResultsSettings.ActResultsProp = actResultProp;
					}
				}
				else if (checkResultsData != null && drawingSetup.ActualTaskID == ConnectionPlugIn.TaskIdent.Fatigue && setup.SelectedTable == CheckSetupData.TypeTable.SectionsFatigue)
				{
					// Same layout as the bar fatigue case, using the section fatigue results.
					retval.ClearItems();
					if (checkResultsData.FatigueSectionsChecks.TryGetValue(checkSetupData.ActualItemTable, out var fatigueCheckResult))
					{
						var fatChecksOffset = -0.01;
						var stressDiagramOffset = -0.003;
						var stressDiagram = new Scene2D();
						var stressDiagramNumber = new List<int> { 0 };
						var actResultProp = ResultsData.ResultsSettings.ActResultsProp;

						var diagramData = ConItemWeldPresentation.GetGrapStressDiagram(fatigueCheckResult.StressDiagramTau, 3);
						ConItemWeldPresentation.CalcScaleStressDiagrams(fatigueCheckResult.StressDiagramTau, diagramData);
						ConItemWeldPresentation.FillSceneGrapStressDiagrams(diagramData, stressDiagram, stressDiagramNumber);

						var legMark = GetSceneDescriptions(Properties.Resources.ShearStress, stressDiagramOffset, stressDiagram.Bounds.Left);

						var elements = new List<Scene2D>();
						elements.Add(stressDiagram);
						elements.Add(legMark);

						retval.AddBlockInsertStack(elements, 0, new System.Windows.Point(0, 0), fatChecksOffset, Scene2D.BlockInsertStack.Orientation.Vertical, null);
						// Puts back the active result property read before the diagram calls.
						ResultsData.ResultsSettings.ActResultsProp = actResultProp;
					}
				}
			}

			// Every scene that reaches this point, including an empty one, gets linear
			// coordinates.
			retval.Coordinate = new Scene2D.CoordinateSetup
			{
				Coordinate = Scene2D.TypeCoordinate.Linear,
			};
			return retval;
		}

		/// <summary>
		/// Returns a scene that holds only the fixed text "Detailed scene" at size 10.
		/// </summary>
		public Scene2D DetailedScene(ConnectionDrawingSetup drawingSetup)
		{
			var retval = new Scene2D();
			retval.AddText("Detailed scene", 10, default, 0, Scene2D.TextAlign.Start, null, null);
			return retval;
		}

		/// <summary>
		/// Result state lives in ConItemFEM; these members only pass it through.
		/// </summary>
		public IResultsData ResultsData
		{
			get { return ConItemFEM.ResultsData; }
		}

		public bool ResultsLoaded
		{
			get { return ConItemFEM.ResultsLoaded; }
			// Setting false makes the next LoadResults call reload even when nothing else changed.
			set { ConItemFEM.ResultsLoaded = value; }
		}

		private void InitializeResultManager()
		{
			ConItemFEM.Initialize();
		}

		public ISolverResultManager ResultManagerFEM
		{
			get => ConItemFEM.ResultManagerFEM;
		}

		/// <summary>
		/// Only the load case id of the drawing setup is used.
		/// </summary>
		public void SetCalcCaseData(ConnectionDrawingSetup drawSetup)
		{
			ConItemFEM.SetCalcCaseData(drawSetup.ActualIdLoadCase);
		}

		/// <summary>
		/// Load results from FEA
		/// </summary>
		/// <param name="drawSetup">Drawing setup data</param>
		/// <param name="setup">Check setup data</param>
		public void LoadResults(ConnectionDrawingSetup drawSetup, CheckSetupData setup)
		{
			// Reloads when the presentation, node/element choice, load case or result type differs
			// from the last load, when results are not marked loaded, and every time for the
			// detailed rebar presentation; for example, switching load case 1 to 2 with the same
			// presentation triggers a reload.
			if (selectedPresentation != drawSetup.SelectedPresentation || valuesNodes != drawSetup.ResultNodesElements ||
				actualIdLoadCase != drawSetup.ActualIdLoadCase || typeResults != ResultsData.ResultsSettings.TypeResults ||
				drawSetup.SelectedPresentation == eSelectedPresentation.DetailRebarModel || !ConItemFEM.ResultsLoaded)
			{
				selectedPresentation = drawSetup.SelectedPresentation;
				// The loaded flag and the cached keys are updated before the command runs.
				ConItemFEM.ResultsLoaded = true;
				valuesNodes = drawSetup.ResultNodesElements;
				actualIdLoadCase = drawSetup.ActualIdLoadCase;
				var cmd = new ResultsCommandArg()
				{
					AnalysisModel = AnalysisModel,
					AnalysisModelForStability = AnalysisModelStability,
					DrawSetup = drawSetup,
					CheckSetup = setup,
					ConnectionAnalysisSetup = ConnectionAnalysisSetup,
					ResultsData = ResultsData,
					StructMembers2D = ConItemFEM.StructMembers2D,
					ConnectionModel = ConnectionModel,
					SolverManager = ResultManagerFEM,
					ConnectionCheckResults = connectionCheckResults
				};

				new LoadResultsCommand().Execute(cmd);
				// The result type is read after the command, so the next call compares against the
				// value in effect after loading.
				typeResults = ResultsData.ResultsSettings.TypeResults;
			}
		}

		/// <summary>
		/// Handles geometry writes; every path ends in a full regeneration, so a cross-section
		/// change regenerates twice.
		/// </summary>
		private void WriteData_Geometry(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
		{
			// Changed cross sections invalidate the cached sections, and the connection is rebuilt
			// right away.
			if (data.FirstOrDefault(v => v.Type == TypeIdent.cnCss.ToString()) != null)
			{
				ConnItemPersitence.ResetCrossSections();
				FullRegenerateConnection();
			}

			// Bolt assembly changes reset the cached connectors and materials.
			if (data.FirstOrDefault(v => v.Type == TypeIdent.cnBoltAssembly.ToString()) != null)
			{
				ConnItemPersitence.ResetConnectors();
				ConnItemPersitence.ResetMaterials();
			}

			// Cross-section option changes reset the same caches as bolt assemblies.
			if (data.FirstOrDefault(v => v.Type == TypeIdent.CrossSectionOption.ToString()) != null)
			{
				ConnItemPersitence.ResetConnectors();
				ConnItemPersitence.ResetMaterials();
			}

			// Only added or updated operation commands turn zoom-all on; deletions leave it
			// unchanged.
			if (data.Any(v => v.Type == TypeIdent.cnOpCommand.ToString() && (v.Action == WsDataRecordAction.Added || v.Action == WsDataRecordAction.Updated)))
			{
				CanZommAll = true;
			}

			FullRegenerateConnection();
		}

		private void WriteData_Loads(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
		{
			// Only a replaced loads record is handled; other actions on loads are ignored.
			var loads = data.FirstOrDefault(ob => ob.Type == TypeIdent.cnLoads.ToString());
			if (loads != null && loads.Action == WsDataRecordAction.Replaced)
			{
				// The record value becomes the new header data through an as-cast, which gives
				// null if the value is not ConnectionHeaderData; the connection is then
				// regenerated before the calculation cases.
				DataWs.HeaderData = loads.Value as ConnectionHeaderData;
				FullRegenerateConnection();
				FullRegenerateCalcCases();
			}
		}

		/// <summary>
		/// Any design write triggers a full regeneration, whatever the records contain.
		/// </summary>
		private void WriteData_Design(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
		{
			FullRegenerateConnection();
		}
	}
}
