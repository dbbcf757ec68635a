/*
 * Turns connection check and analysis results into chart models, layered 2D detail scenes, a flat
 * result object and XML text. StiffnessChartModel only reads stiffness data after it confirms that
 * results are ready for the active load case, sets the calc case and loads results.
 * GetDetailContent stacks isobands, the analysis model, bolt entities, optional cone areas and
 * weld highlights from a SlabPresenterFEM, which GetIsobandElement can build, into one rotated
 * scene. GetIOMCheckRes copies each result group into ConnectionCheckRes, scaled by CheckValRatio,
 * or turns non-conformity issues into messages when there is no summary. GetUncoiledScene stacks
 * scenes vertically and puts scenes that share Y and Z at the same height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using ConModeler.ConnectionPlugIn.Tasks;

namespace ConModeler.ConnectionPlugIn
{
	using CI;
	using CI.BasicTypes;
	using CI.Common;
	using CI.Common.UnitConverters;
	using CI.DataModel;
	using GALVENO.Services.NonConformity;
	using CI.Geometry3D;
	using CI.Geometry2D;
	using GALVENO.Presenter;
	using CI.SceneDrw2D;
	using CI.StructModel.Structure;
	using SyneLin.Common;
	using SyneLin.IdeaProject;
	using SyneLin.ConnectionCalculator;
	using SyneLin.ConnectionPresenter;
	using SyneLin.Connections;
	using SyneLin.Connections.Model;
	using SyneLin.Connections.NonConformity;
	using SyneLin.ResultsConnectionPresenter;
	using SyneLin.Controls;
	using SyneLin.Controls.CartesianChart.Model;
	using SyneLin.OpenModel;
	using SyneLin.OpenModel.Connection;
	using SyneLin.OpenModel.Geometry2D;
	using SyneLin.OpenModel.Geometry3D;
	using Vector3D = CI.Geometry3D.Vector3D;
	using SyneLin.OpenModel.Message;
	using SyneLin.WsBase;
	using SyneLin.WsBase.Converters;
	using SyneLin.WsBaseCore;
	using SyneLin.WsCommon;
	using SyneLin.WsLibCssService;
	using Newtonsoft.Json;
	using ConModeler.ConnectionPlugIn.Service.Tools;
	using ConModeler.ConnectionPlugIn.Tasks._04_Check;
	using ConModeler.Properties;
	using Resources = ConModeler.Properties.Resources;
	using AnalysisModel;
	using IdeaRcPresenter = SyneLin.ResultsConnectionPresenter;
	using System.IO;
	using PrideZa.Plugin;
	using System.Security.Cryptography;
	using System.Net;
	using Unity;

	/// <summary>
	/// Datová struktura pro otevření plug-inu. Obsahuje {uložkový model + FEM.
	/// </summary>
	public partial class ConnEditorItem : IConnEditorItem, IDisposable, IConnectionEditorContext, IConnectionDataRepository
	{
		/// <summary>
		/// Metoda vrací data pro graf z výsledků checku. Když nejsou spočítány, vrací <see cref="null"/>.
		/// </summary>
		/// <param name="drawingSetup">Nastavení vykreslování.</param>
		/// <param name="drawSetup">Setup pro nastavení vykreslování.</param>
		/// <param name="checkResultsData">checkResultsData.</param>
		/// <returns>Data pro graf.</returns>
		public SyneLin.Controls.CartesianChart.Model.CartesianChartModel StiffnessChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData)
		{
			// Charts are built only when analysis results exist for the active load case;
			// otherwise control falls through to the final null return.
			if (this.ConItemChecks.AnalysisResultsReady(drawSetup.ActualIdLoadCase))
			{
				// The calc case is set from drawSetup before results are loaded for the same
				// setup; the chart values themselves are read from checkResultsData.
				this.SetCalcCaseData(drawSetup);

				this.LoadResults(drawSetup, drawingSetup);
				// For the weld stiffness table, ActualItemTable is the key into Stiffnesess, and a
				// missing key gives no chart.
				if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.CBFEM_WELDS_STIFFNESS && checkResultsData.Stiffnesess != null)
				{
					StiffnessChekData stiffnessChekData;
					if (!checkResultsData.Stiffnesess.TryGetValue(drawingSetup.ActualItemTable, out stiffnessChekData))
					{
						return null;
					}

					string title = string.Empty;

					// The component picks both the axis label and the factory method: MX uses
					// CreateMomentStiffnessDiagramx, while MY and MZ share
					// CreateMomentStiffnessDiagram. The title is the StiffnessDiagram format
					// filled with the label, followed by ", " and the load case.
					switch (stiffnessChekData.ComponentId)
					{
						case StiffnessChekData.LoadComponent.MX:
							title = "Mx - ϕ";
							return StiffnessChartModelFactory.CreateMomentStiffnessDiagramx(string.Format(Resources.StiffnessDiagram, title) + ", " + stiffnessChekData.LoadCase, stiffnessChekData);
						case StiffnessChekData.LoadComponent.MY:
							title = "My - ϕy";
							return StiffnessChartModelFactory.CreateMomentStiffnessDiagram(string.Format(Resources.StiffnessDiagram, title) + ", " + stiffnessChekData.LoadCase, stiffnessChekData);
						case StiffnessChekData.LoadComponent.MZ:
							title = "Mz - ϕz";
							return StiffnessChartModelFactory.CreateMomentStiffnessDiagram(string.Format(Resources.StiffnessDiagram, title) + ", " + stiffnessChekData.LoadCase, stiffnessChekData);
						case StiffnessChekData.LoadComponent.N:
							title = "N - δ";
							return StiffnessChartModelFactory.CreateNormalForceStiffnessDiagram(string.Format(Resources.StiffnessDiagram, title) + ", " + stiffnessChekData.LoadCase, stiffnessChekData);
						// Any other component has no diagram.
						default:
							return null;
					}
				}
				else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.CBFEM_FASTENERS_AXIAL_STIFFNESS && checkResultsData.StiffnesessAxial != null)
				{
					// The fastener axial table only charts the N component; any other component
					// returns null.
					StiffnessChekData stiffnessChekData;
					if (!checkResultsData.StiffnesessAxial.TryGetValue(drawingSetup.ActualItemTable, out stiffnessChekData))
					{
						return null;
					}

					string title = string.Empty;

					if (stiffnessChekData.ComponentId == StiffnessChekData.LoadComponent.N)
					{
						title = "N - δ";
						return StiffnessChartModelFactory.CreateNormalForceStiffnessDiagram(string.Format(Resources.StiffnessDiagram, title) + ", " + stiffnessChekData.LoadCase, stiffnessChekData);
					}
					else
					{
						return null;
					}
				}
			}

			// Reached when results are not ready, when the table is neither stiffness table, or
			// when the matching dictionary is null.
			return null;
		}

		/// <summary>
		/// Metoda zjišťuje, zda jsou svary pod 3D členem
		/// </summary>
		/// <param name="selectedWeldIds">Kolekce id svarů.</param>
		/// <param name="plateStruct">Desky.</param>
		/// <returns>True když svar je pod členem.</returns>
		public bool Space3DWeld(IList<int> selectedWeldIds, IPlate plateStruct)
		{
			// The plate's LCS expresses the weld end points in plate coordinates, where Z is the
			// distance from the plate plane.
			IMatrix44 mat = plateStruct.LCS;

			foreach (var w in ConnectionModel.Welds)
			{
				if (w.Value != null)
				{
					IWeld weldWs = w.Value;
					// Only welds with UseMPC set, whose first connected part is a plate and whose
					// UniqueId is selected, are tested.
					if (weldWs.UseMPC)
					{
						if (weldWs.ConnectedParts[0] is IPlate && selectedWeldIds.Contains(w.Value.UniqueId))
						{
							// Transformation to LCS of plate
							IPoint3D pnt1 = mat.TransformToLCS(weldWs.Geometry.Line1[0].StartPoint);
							IPoint3D pnt2 = mat.TransformToLCS(weldWs.Geometry.Line1[0].EndPoint);

							// Each end of the first segment of Line1 counts as off the plane when
							// its local Z differs from 0 by more than 1e-3; for example, Z = 0.002
							// returns true, while 0.0005 does not.
							if (!Extension.IsEqual(pnt1.Z, 0, 1e-3))
							{
								return true;
							}

							if (!Extension.IsEqual(pnt2.Z, 0, 1e-3))
							{
								return true;
							}
						}
					}
				}
			}

			// False also covers an empty selection and selected welds that lie in the plate plane.
			return false;
		}

		private IDictionary<int, ConnectionCalcCase> GetCalcCases(CheckSetupData setup)
		{
			return this.ConItemFEM.GetCalcCases(setup);
		}

		private Scene2D GetDetailContent(SlabPresenterFEM slabPresenter, int selectedBolt, IList<int> selectedWelds, IDictionary<int, Vector3D> boltForces, bool drawWelds, bool drawBolts, double angle, CheckResultsData checkResultsData, ConcreteBlockCheckResData crtResData, IPlate plate)
		{
			// With no presenter, an empty scene is returned rather than null.
			if (slabPresenter == null)
			{
				return new Scene2D();
			}

			// Layers are built here and inserted below in a fixed order: isobands, analysis model,
			// bolt entities, cone areas, then selected welds.
			Scene2D isobandsScene = slabPresenter.DrawIsobands(0.8);

			Scene2D drawCon = slabPresenter.DrawAnalysisModel(false, 1);

			Scene2D additionalEntities = slabPresenter.AddAdditionalEntitiesBolt(selectedBolt, drawBolts, boltForces, angle, this.AnalysisModel);

			Scene2D additionalConeEntiites = null;
			if (drawWelds)
			{
				// GetHeffs and GetN0rkc iterate BoltsAnchor directly, so with drawWelds set it
				// must not be null.
				var hefs = GetHeffs(checkResultsData);
				var N0rks = GetN0rkc(checkResultsData);
				// The anchor grid of the selected bolt, and the group that grid belongs to, decide
				// which cone areas are drawn.
				var group = ConnectionModelHelper.AnchorGrid(selectedBolt, ConnectionModel);
				var agG = ConnectionModelHelper.AnchorGridsGroup(group, this.ConnectionModel);
				double? ANCMax = null;

				// ANCMax stays null when there are no anchor results, and DrawConeAreas receives
				// it as null.
				if (checkResultsData.BoltsAnchor != null && checkResultsData.BoltsAnchor.Count > 0)
				{
					ANCMax = CalculateTotalAncArea(checkResultsData.BoltsAnchor.Values.ToList());
				}

				additionalConeEntiites = slabPresenter.DrawConeAreas(agG, selectedBolt, boltForces, hefs, N0rks, ANCMax);
			}

			// Draw all together
			var sceneAll = new Scene2D();
			// Every layer is inserted at scale 1, rotated by the same angle about the origin, so
			// the layers stay aligned.
			sceneAll.AddBlockInsert(isobandsScene, 1, angle, new Point(0, 0));
			sceneAll.AddBlockInsert(drawCon, 1, angle, new Point(0, 0));
			sceneAll.AddBlockInsert(additionalEntities, 1, angle, new Point(0, 0));
			if (additionalConeEntiites != null)
			{
				sceneAll.AddBlockInsert(additionalConeEntiites, 1, angle, new Point(0, 0));
			}

			if (selectedWelds != null)
			{
				Scene2D additionalEntitiesWeld = slabPresenter.AddAdditionalEntitiesWeld(selectedWelds);
				sceneAll.AddBlockInsert(additionalEntitiesWeld, 1, angle, new Point(0, 0));
			}

			return sceneAll;
		}

		private double? CalculateTotalAncArea(IList<BoltCheckResData> anchors)
		{
			// Adds the larger of Acn and Anc once for each anchor group. An anchor with an empty
			// ListOfAncAnchorIDs adds nothing, and an anchor whose Id is already listed by a
			// counted anchor is skipped. Example: anchor 1 lists {1,2} with Acn 0.04 and Anc 0.05,
			// giving sum 0.05; anchor 2 is skipped; anchor 3 lists {3} with Acn 0.03 and Anc 0.02,
			// giving 0.08.
			double sum = 0;
			var ids = new List<int>();
			foreach (BoltCheckResData anchor in anchors)
			{
				if (anchor.ListOfAncAnchorIDs != null && anchor.ListOfAncAnchorIDs.Count > 0 && !ids.Contains(anchor.Id))
				{
					sum += Math.Max(anchor.Acn, anchor.Anc);

					ids.AddRange(anchor.ListOfAncAnchorIDs);
				}
			}

			// Returns 0, not null, when no anchor qualifies.
			return sum;
		}

		internal void GetIOMCheckRes(CheckResultsData checkRes, out ConnectionCheckRes conRes)
		{
			// The result always carries the connection name, even when no results or messages are
			// added.
			conRes = new ConnectionCheckRes();
			conRes.Name = ConnectionModel.Name;
			// Detail groups are filled only when a non-empty summary exists; otherwise only
			// messages can be set.
			if (checkRes != null && checkRes.Summary != null && checkRes.Summary.Any())
			{
				foreach (var summary in checkRes.Summary.Values)
				{
					CheckResSummary checkResSummary = new CheckResSummary()
					{
						CheckValue = CheckValRatio * summary.CheckValue,
						CheckStatus = summary.CheckStatus,
						Name = summary.Name,
						UnityCheckMessage = summary.UnityCheckMessage
					};

					conRes.CheckResSummary.Add(checkResSummary);
				}

				if (checkRes.Plates != null && checkRes.Plates.Any())
				{
					foreach (var plate in checkRes.Plates.Values)
					{
						var plateObj = new CheckResPlate()
						{
							Name = plate.Name,
							MaxStrain = 10000 * plate.MaxStrain,
							MaxStress = 1e-6 * plate.MaxStress,
							CheckStatus = plate.CheckStatus,
							LoadCaseId = plate.LoadCaseId,
							Items = plate.Items as List<int>
						};
						conRes.CheckResPlate.Add(plateObj);
					}
				}

				if (checkRes.Welds != null && checkRes.Welds.Any())
				{
					foreach (var w in checkRes.Welds.Values)
					{
						var weldObj = new CheckResWeld()
						{
							Name = w.Name,
							Id = w.Id,
							UnityCheck = CheckValRatio * w.UnityCheckStress,
							CheckStatus = w.CheckStatus,
							LoadCaseId = w.LoadCaseId,
							Items = w.Items as List<int>
						};
						conRes.CheckResWeld.Add(weldObj);
					}
				}

				// Bolts and PreBolts both go to CheckResBolt, and both anchor dictionaries go to
				// CheckResAnchor, because the helpers append to the list they are given.
				AddBoltsResults(checkRes.Bolts, conRes.CheckResBolt);
				AddBoltsResults(checkRes.PreBolts, conRes.CheckResBolt);
				AddAnchorsResults(checkRes.BoltsAnchor, conRes.CheckResAnchor);
				AddAnchorsResults(checkRes.BoltsAnchorCompression, conRes.CheckResAnchor);
				if (checkRes.ConcreteBlocks != null && checkRes.ConcreteBlocks.Any())
				{
					foreach (var b in checkRes.ConcreteBlocks.Values)
					{
						var blockObj = new CheckResConcreteBlock()
						{
							Name = b.Name,
							UnityCheck = CheckValRatio * b.UnityCheckStress,
							CheckStatus = b.CheckStatus,
							LoadCaseId = b.LoadCaseId
						};
						conRes.CheckResConcreteBlock.Add(blockObj);
					}
				}
			}
			else if (ScriptContext.NonConformityIssues != null)
			{
				// Each non-conformity issue is converted, and issues with no known message number
				// are dropped by the null filter.
				conRes.Messages = new OpenMessages()
				{
					Messages = ScriptContext.NonConformityIssues.NonConformity.Select(n => CreateOpenMessage(n))
						.Where(n => n != null)
						.ToList()
				};
			}
		}

		public StringBuilder SerializeObject(Object pObject, Type type)
		{
			// Writes indented XML, with its declaration, into a StringBuilder; the empty
			// prefix-to-namespace mapping keeps the default xmlns attributes out of the root
			// element.
			var sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings
			{
				Indent = true,
				OmitXmlDeclaration = false
			};
			var emptyNamepsaces = new XmlSerializerNamespaces();
			emptyNamepsaces.Add("", "");
			var xmlSerializer = new XmlSerializer(type, "");
			using (XmlWriter writer = XmlWriter.Create(sb, settings))
			{
				// Disposing the writer flushes the remaining XML into sb before it is returned.
				xmlSerializer.Serialize(writer, pObject, emptyNamepsaces);
			}

			return sb;
		}

		private static OpenMessage CreateOpenMessage(INonConformityIssue ni)
		{
			// Loading error
			MessageNumber msgNum = MessageNumber.None;

			// The issue's Purpose GUID is matched against the GUID of each analysis error type to
			// choose a message number; AnalysisErrorWarningLoad and AnalysisErrorStiffnessLoad map
			// to the same number.
			var ncMsg = ni.GetNonConformity();
			if (ncMsg.Purpose == typeof(AnalysisErrorClosedBolts).GUID)
			{
				msgNum = MessageNumber.M67108871;
			}
			else if (ncMsg.Purpose == typeof(AnalysisErroClosedEdge).GUID)
			{
				msgNum = MessageNumber.M67108872;
			}
			else if (ncMsg.Purpose == typeof(AnalysisErrorContacts).GUID)
			{
				msgNum = MessageNumber.M67108873;
			}
			else if (ncMsg.Purpose == typeof(AnalysisErrorMaterialE).GUID)
			{
				msgNum = MessageNumber.M67108874;
			}
			else if (ncMsg.Purpose == typeof(AnalysisErrorMaterialEGP).GUID)
			{
				msgNum = MessageNumber.M67108875;
			}
			else if (ncMsg.Purpose == typeof(AnalysisErrorPreloaded).GUID)
			{
				msgNum = MessageNumber.M67108876;
			}
			else if (ncMsg.Purpose == typeof(AnalysisErrorWarningLoad).GUID)
			{
				msgNum = MessageNumber.M67108884;
			}
			else if (ncMsg.Purpose == typeof(AnalysisErrorStiffnessLoad).GUID)
			{
				msgNum = MessageNumber.M67108884;
			}
			else if (ncMsg.Purpose == typeof(AnalysisErrorMaterialWeld).GUID)
			{
				msgNum = MessageNumber.M67108887;
			}
			else
			{
				string.Format("Not converted error message {0}", ncMsg.Purpose);
				// An unmatched Purpose yields null, which the caller filters out.
				return null;
			}

			// Only the message number and the issue description are passed on.
			return OpenMessage.Create(msgNum, null, null, ni.Description);
		}

		private static void AddBoltsResults(IDictionary<int, BoltCheckResData> bolts, IList<CheckResBolt> results)
		{
			// A null or empty dictionary adds nothing, and existing entries in results are kept.
			if (bolts != null && bolts.Any())
			{
				foreach (var b in bolts.Values)
				{
					var boltObj = new CheckResBolt
					{
						Name = b.Name,
						UnityCheck = CheckValRatio * b.MaxUnityCheck,
						CheckStatus = b.CheckStatus,
						LoadCaseId = b.LoadCaseId
					};
					results.Add(boltObj);
				}
			}
		}

		private static void AddAnchorsResults(IDictionary<int, BoltCheckResData> anchors, IList<CheckResAnchor> results)
		{
			if (anchors != null && anchors.Any())
			{
				foreach (var a in anchors.Values)
				{
					var boltObj = new CheckResAnchor
					{
						Name = a.Name,
						UnityCheck = CheckValRatio * a.MaxUnityCheck,
						CheckStatus = a.CheckStatus,
						LoadCaseId = a.LoadCaseId
					};
					results.Add(boltObj);
				}
			}
		}

		private IDictionary<int, double> GetHeffs(CheckResultsData checkResultsData)
		{
			IDictionary<int, double> heffs = new Dictionary<int, double>();
			// Keys are copied from BoltsAnchor, so Add meets no duplicates; each value is the
			// anchor's Heff.
			foreach (var anchor in checkResultsData.BoltsAnchor)
			{
				heffs.Add(anchor.Key, anchor.Value.Heff);
			}

			return heffs;
		}

		private IDictionary<int, double> GetN0rkc(CheckResultsData checkResultsData)
		{
			IDictionary<int, double> heffs = new Dictionary<int, double>();
			// Builds the same key mapping as GetHeffs, but the values are N0rkc.
			foreach (var anchor in checkResultsData.BoltsAnchor)
			{
				heffs.Add(anchor.Key, anchor.Value.N0rkc);
			}

			return heffs;
		}

		private SlabPresenterFEM GetIsobandElement(IPlate plate)
		{
			IElement2D plateStructWS = null;

			// Takes the first IElement2D in the UI selection list whose Id equals the plate's
			// UniqueId; with no match the result is null and no presenter is made.
			foreach (var item in ResultsData.ResultsSettings.SelectionItemList.ListUI)
			{
				if (item is IElement2D && item.Id == plate.UniqueId)
				{
					plateStructWS = item as IElement2D;
					break;
				}
			}

			if (plateStructWS != null)
			{
				return new SlabPresenterFEM(plateStructWS, this.AnalysisModel,
				ResultsData, ConnectionModel, Owner.PaletteSettings);
			}

			return null;
		}

		private SlabPresenterFEM GetIsobandElement(int structId)
		{
			IElement2D plateStructWS = null;

			// Does the same lookup as the IPlate overload, but uses a raw structural id.
			foreach (var item in ResultsData.ResultsSettings.SelectionItemList.ListUI)
			{
				if (item is IElement2D && item.Id == structId)
				{
					plateStructWS = item as IElement2D;
					break;
				}
			}

			if (plateStructWS != null)
			{
				return new SlabPresenterFEM(plateStructWS, this.AnalysisModel,
				ResultsData, ConnectionModel, Owner.PaletteSettings);
			}

			return null;
		}

		/// <summary>
		/// Get load factors as prideZa.
		/// </summary>
		/// <param name="analysisModel">analysisModel.</param>
		/// <returns>List of load factors.</returns>
		internal IList<double> GetLoadFactors(IAnalysisModel analysisModel)
		{
			return this.ConItemFEM.GetLoadFactors(analysisModel);
		}

		private Scene2D GetSceneDescription(string text, double height)
		{
			Scene2D szkScena = new Scene2D();
			// The text is centred on the origin so that a caller can place the scene with an
			// insert point.
			szkScena.AddText(text, height, new Point(0, 0), 0, Scene2D.TextAlign.MiddleCenter);
			return szkScena;
		}

		private Scene2D GetSceneDescriptionf(string comp, double height, double xpos)
		{
			Scene2D sszScena = new Scene2D();
			// With the "signOnly" parameter, the converter is expected to return the unit sign;
			// the label then reads "comp [unit]" and is aligned top-right at xpos.
			var CompUnitF_L = new F_LConverter().Convert(default(double), typeof(double), "signOnly", null) as string;
			string dimenzeCompf = string.Format("{0} [{1}]", comp, CompUnitF_L);
			sszScena.AddText(dimenzeCompf, height, new Point(xpos, 0), 0, Scene2D.TextAlign.TopRight);
			sszScena.AddLine(new Point(xpos + 0.0001, 0), new Point(xpos, 0), new Scene2D.Pen(Colors.White, 0.00001));
			return sszScena;
		}

		private Scene2D GetSceneDescriptions(string comp, double height, double xpos)
		{
			Scene2D sszScena = new Scene2D();
			// Uses the same "comp [unit]" pattern with the stress unit, but the label is centred
			// on xpos.
			var CompUnitF_L = new StressConverter().Convert(default(double), typeof(double), "signOnly", null) as string;
			string dimenzeComp = string.Format("{0} [{1}]", comp, CompUnitF_L);
			sszScena.AddText(dimenzeComp, height, new Point(xpos, 0), 0, Scene2D.TextAlign.MiddleCenter);
			return sszScena;
		}

		private Scene2D GetUncoiledScene(IList<Tuple<Scene2D, IPoint3D>> scenes)
		{
			var sceneAll = new Scene2D();
			double y = 0;

			// An empty list gives an empty scene.
			if (scenes.Any())
			{
				var first = scenes.FirstOrDefault().Item1;
				// The first scene's bounds choose the direction: when Top is greater than Bottom,
				// scenes are walked from last to first and stacked by their Bottom edge.
				if (first.Bounds.Top > first.Bounds.Bottom)
				{
					IList<Tuple<Scene2D, IPoint3D>> splittedScenes = new List<Tuple<Scene2D, IPoint3D>>();

					for (int i = scenes.Count - 1; i >= 0; i--)
					{
						var scene = scenes[i];

						if (!splittedScenes.Contains(scene))
						{
							Scene2D actual = scene.Item1;

							// y moves down by each placed scene's Bottom; for example, a first
							// placed scene with Bottom 2 sits at y = -2.
							y = y - actual.Bounds.Bottom;
							sceneAll.AddBlockInsert(actual, 1, 0, new Point(scenes[i].Item2.X, y));

							// With -1, SplitedParts returns every scene that shares this scene's Y
							// and Z, itself included. The index filter keeps only scenes that the
							// reverse walk has not reached yet.
							foreach (var item in SplitedParts(scenes, scene, -1).Where(p => scenes.IndexOf(p) < i))
							{
								// Each part is aligned on its Bottom edge with the scene just
								// placed and recorded, so the loop does not place it a second
								// time.
								var delta = actual.Bounds.Bottom - item.Item1.Bounds.Bottom;
								sceneAll.AddBlockInsert(item.Item1, 1, 0, new Point(item.Item2.X, y + delta));
								splittedScenes.Add(item);
							}
						}
					}
				}
				else
				{
					IList<Tuple<Scene2D, IPoint3D>> splittedScenes = new List<Tuple<Scene2D, IPoint3D>>();

					for (int i = 0; i < scenes.Count; i++)
					{
						var scene = scenes[i];

						if (!splittedScenes.Contains(scene))
						{
							Scene2D actual = scene.Item1;

							// The forward walk stacks scenes by Top and only gathers parts with a
							// later index.
							y = y - actual.Bounds.Top;
							sceneAll.AddBlockInsert(actual, 1, 0, new Point(scenes[i].Item2.X, y));
							foreach (var item in SplitedParts(scenes, scene, i))
							{
								var delta = actual.Bounds.Top - item.Item1.Bounds.Top;
								sceneAll.AddBlockInsert(item.Item1, 1, 0, new Point(item.Item2.X, y + delta));
								splittedScenes.Add(item);
							}

							// y moves on by Bottom only when Top is strictly less than Bottom.
							// Example: Top 0, Bottom 3 places the scene at 0 and moves y to 3; a
							// next scene with Top 0 and Bottom 2 goes at 3, and y becomes 5.
							if (first.Bounds.Top < first.Bounds.Bottom)
							{
								y = y + actual.Bounds.Bottom;
							}
						}
					}
				}
			}

			return sceneAll;
		}

		private IList<Tuple<Scene2D, IPoint3D>> SplitedParts(IList<Tuple<Scene2D, IPoint3D>> scenes, Tuple<Scene2D, IPoint3D> actual, int ai)
		{
			IList<Tuple<Scene2D, IPoint3D>> parts = new List<Tuple<Scene2D, IPoint3D>>();

			// Scans from the last index down to ai + 1 and keeps scenes whose Y and Z match
			// actual's within 1e-6, ignoring X. The results come out in descending index order.
			for (int i = scenes.Count - 1; i > ai; i--)
			{
				var scene = scenes[i];

				if (scene.Item2.Y.IsEqual(actual.Item2.Y, 0.000001) && scene.Item2.Z.IsEqual(actual.Item2.Z, 0.000001))
				{
					parts.Add(scene);
				}
			}

			return parts;
		}

		private void WriteData_Check(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
		{
			// A record whose Type equals the cnHeader name must be present, because the result of
			// FirstOrDefault is used directly; its header data is copied into DataWs.HeaderData.
			ConnectionHeaderData.Copy((data.FirstOrDefault(ob => ob.Type == TypeIdent.cnHeader.ToString()).Value as ConnectionHeaderData), this.DataWs.HeaderData);
		}

		private void WriteData_Report(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
		{
		}
	}
}
