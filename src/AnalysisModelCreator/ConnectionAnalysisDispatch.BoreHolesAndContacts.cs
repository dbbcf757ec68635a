/*
 * Builds parts of a finite-element analysis model from a connection model. It adds circular
 * bore-hole node rings around fasteners in plates, contact elements between plates lying face to
 * face, RBE3 links from fastener nodes to plate contact nodes, and element lists of plate shells.
 * All generated entities take their ids from shared counters: lastElemen1DId for contacts and
 * RBE3s, lastElementListId for element lists, and lastPropertyId and lastConnectorUid for
 * properties and connectors. Each contact pair is recorded in MapContactPairs so ContainsContact
 * can skip plates already joined. RBE3 creation is deduplicated per node through drivedPointsRbe3,
 * and UpdateElemList later drops element lists left empty.
 */
using AnalysisModel;
using AnalysisModelCreator;
using CI.DataModel;
using CI;
using WelmeVan;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Properties;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using CI.Common;
using CI.StructModel.Structure;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using Point3D = CI.Geometry3D.Point3D;

namespace AnalysisModelCreator
{
	public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
	{
		/// <summary>
		/// Set LastConnectorUid:
		/// Search all connectors and set LastConnectorUid to the greatest UniqueId found.
		/// </summary>
		/// <param name="connectionModel"></param>
		public void SetLastConnectorUid(IConnectionModel connectionModel)
		{

			// The counter is only raised, never lowered, so its value on entry acts as a floor.
			// Example: a start of 4 with connector UniqueIds 3, 7 and 5 ends at 7. Null grids are
			// skipped.
			foreach (var connectorgrid in connectionModel.ConnectorGrids)
			{
				if (connectorgrid.Value == null)
				{
					continue;
				}

				foreach (IConnector connector in connectorgrid.Value.Fasteners)
				{
					if (lastConnectorUid < connector.UniqueId)
					{
						lastConnectorUid = connector.UniqueId;
					}
				}
			}

		}

		[Obsolete]
		private void AddBoreHoles(IAnalysisModel analysisModel, IConnectionModel connectionModel)
		{
			if (!meshSetup.AddBoreHoles)
			{
				return;
			}

			foreach (KeyValuePair<int, IFastenerGrid> element in connectionModel.ConnectorGrids)
			{
				if (element.Value != null)
				{
					IFastenerGrid grid = element.Value;
					IList<IConnector> connectors = element.Value.Fasteners;
					// The hole is 0.001 wider than the fastener diameter. Example: diameter 0.016
					// gives radius (0.016 + 0.001) * 0.5 = 0.0085.
					double radius = (grid.FastenerProperties.Diameter + 0.001) * 0.5;
					// Each connector position goes from grid coordinates to global coordinates,
					// then into the plate LCS. There Z is zeroed, which puts it on the plate
					// plane, and the point is mapped back to global.
					if (grid.ConnectedParts.Count == 1)
					{
						IPlate commonPlate = grid.ConnectedParts[0].Plate;
						IList<IPoint3D> points = new List<IPoint3D>();
						foreach (IConnector connector in connectors)
						{
							System.Windows.Point connectorPos = connector.PositionInGrid.InGridPlane();

							var point = new Point3D(connectorPos.X, connectorPos.Y, 0);

							IPoint3D p1 = grid.LCS.TransformToGCS(point);
							IPoint3D p2 = commonPlate.LCS.TransformToLCS(p1);
							p2.Z = 0;
							IPoint3D p3 = commonPlate.LCS.TransformToGCS(p2);
							points.Add(p3);
						}

						foreach (IPoint3D point in points)
						{
							AddBoreHole(analysisModel, commonPlate, point, radius, meshSetup.SizeRefinement);
						}
					}
					else
					{
						// Parts are walked as consecutive pairs, and every connector is projected
						// onto both plates of a pair. Plate0 gets holes only when i is 0, because
						// plate1 of pair i is plate0 of pair i+1. With three parts, i=0 drills
						// parts 0 and 1 and i=1 drills part 2, so each plate is drilled once.
						for (int i = 0; i < grid.ConnectedParts.Count - 1; i++)
						{
							IPlate plate0 = grid.ConnectedParts[i].Plate;
							IPlate plate1 = grid.ConnectedParts[i + 1].Plate;

							IList<IPoint3D> points0 = new List<IPoint3D>();
							IList<IPoint3D> points1 = new List<IPoint3D>();

							foreach (IConnector connector in connectors)
							{
								System.Windows.Point connectorPos = connector.PositionInGrid.InGridPlane();

								var point = new Point3D(connectorPos.X, connectorPos.Y, 0);

								IPoint3D p1 = grid.LCS.TransformToGCS(point);
								IPoint3D p2 = plate0.LCS.TransformToLCS(p1);
								p2.Z = 0;
								IPoint3D p3 = plate0.LCS.TransformToGCS(p2);
								IPoint3D p4 = plate1.LCS.TransformToLCS(p1);
								p4.Z = 0;
								IPoint3D p5 = plate1.LCS.TransformToGCS(p4);

								points0.Add(p3);
								points1.Add(p5);

							}

							if (i == 0)
							{
								foreach (IPoint3D point in points0)
								{
									AddBoreHole(analysisModel, plate0, point, radius, meshSetup.SizeRefinement);
								}

							}

							foreach (IPoint3D point in points1)
							{
								AddBoreHole(analysisModel, plate1, point, radius, meshSetup.SizeRefinement);
							}

						}

					}

				}
			}

		}

		[Obsolete]
		private void AddBoreHole(IAnalysisModel analysisModel, IPlate plate, IPoint3D point3D, double radius, double refineSize)
		{
			// The per-plate map of hole centres to perimeter points is keyed by plate geometry and
			// created on first use.
			if (!plateHoleShearElements.TryGetValue(plate.Geometry, out var plateHoles))
			{
				plateHoles = new Dictionary<RefinePoint, IList<IPoint3D>>();
				plateHoleShearElements.Add(plate.Geometry, plateHoles);
			}
			// A copy of the plate LCS is moved to the hole centre, so the circle below lies in the
			// plate plane around that point.
			Matrix44 lcs = new Matrix44(plate.LCS);
			lcs.Origin = point3D;
			IList<IPoint3D> perimeterPoints = new List<IPoint3D>();
			const int n = 8;
			// The negative step runs the eight perimeter points at angles 0, -45°, -90° and so on,
			// one direction around the hole.
			double step = 2 * Math.PI / -n;

			IList<IPoint3D> newPoints = new List<IPoint3D>();
			for (int i = 0; i < n; i++)
			{
				double angle = i * step;
				double x = radius * Math.Cos(angle);
				double y = radius * Math.Sin(angle);
				IPoint3D p = new Point3D(x, y, 0.0);
				IPoint3D p2 = lcs.TransformToGCS(p);
				perimeterPoints.Add(p2);

				// Each perimeter point is passed with the model nodes and newPoints to
				// AddNodeGenerated.
				AddNodeGenerated(p2, analysisModel.Nodes, newPoints);
			}

			// r is the hole diameter times the refinement factor. din is the hole circumference
			// split into eight parts. Example: radius 0.0085 gives din = 2π·0.0085/8 ≈ 0.00668.
			RefinePoint refinePoint = new RefinePoint
			{
				r = radius * 2 * refineSize,
				din = 2 * Math.PI * radius / n,
				Point = point3D
			};
			plateHoles.Add(refinePoint, perimeterPoints);
		}

		private void AddContact(IAnalysisModel analysisModel, IPlate plate0, IPlate plate1)
		{
			// A contact is made only when plate1's origin lies at the mean thickness from plate0's
			// plane, within 0.002. Example: thicknesses 0.01 and 0.02 give th = 0.015 and Kc =
			// 0.1·210000e6/0.015 = 1.4e12.
			const double ks = 0.1;
			double th = 0.5 * (plate0.Thickness + plate1.Thickness);

			double dist = Distance(plate0, plate1);

			const double e = 210000.0e6;
			if (Extension.IsEqual(dist, th, 0.002))
			{

				IContactElement contElem = new ContactElement();
				// The id comes from the shared 1D element counter, which is post-incremented so
				// the next element gets a new id.
				contElem.ID = lastElemen1DId++;
				// Each call builds fresh element lists of the two plates' 2D elements. A plate
				// with no mapped elements yields list id 0.
				contElem.Elist1 = GetCreateElementList(plate0.UniqueId, analysisModel);
				contElem.Elist2 = GetCreateElementList(plate1.UniqueId, analysisModel);
				contElem.Glue = false;
				contElem.Kc = ks * e / th;
				contElem.Ro = 50e-6;

				analysisModel.ContactElements.Add(contElem);
				// Recording the pair lets ContainsContact prevent a second contact between the
				// same plates.
				AddContacPair(analysisModel, plate0.UniqueId, plate1.UniqueId);
			}
		}

		/// <summary>
		/// Unlike the other overload, this one does no distance check. The caller supplies th,
		/// which sets Kc with the same formula.
		/// </summary>
		private void AddContact(IAnalysisModel analysisModel, int plate0UniqueId, int plate1UniqueId, double th)
		{
			const double ks = 0.1;

			const double e = 210000.0e6;

			IContactElement contElem = new ContactElement();
			contElem.ID = lastElemen1DId++;
			contElem.Elist1 = GetCreateElementList(plate0UniqueId, analysisModel);
			contElem.Elist2 = GetCreateElementList(plate1UniqueId, analysisModel);
			contElem.Glue = false;
			contElem.Kc = ks * e / th;
			contElem.Ro = 50e-6;

			analysisModel.ContactElements.Add(contElem);
			AddContacPair(analysisModel, plate0UniqueId, plate1UniqueId);

		}

		/// <summary>
		/// The pair is stored in argument order, so ContainsContact checks both orders.
		/// </summary>
		private void AddContacPair(IAnalysisModel analysisModel, int p1, int p2)
		{
			// normalize 
			Tuple<int, int> contactPair = new Tuple<int, int>(p1, p2);
			analysisModel.MapContactPairs.Add(contactPair);
		}

		/// <summary>
		/// An infinite sigmaLim or a kcoeff of exactly 0 throws IdeaInformationException and stops
		/// the calculation. The infinity test comes first, so an infinite sigmaLim throws rather
		/// than being logged as too large. Other out-of-range values, such as epl below 0.009,
		/// sigmaLim above 1e12, or kcoeff below 0 or above 1, are only logged at debug level along
		/// with codeBridge.
		/// </summary>
		private void LogHardeningAttributesIfUnusual(double epl, double sigmaLim, double weldFuw_MatNelLimit, double kcoeff, string methodName)
		{
			bool sigmaLimTooLarge = sigmaLim > 1e12;

			bool eplTooSmall = epl < 0.009;

			bool SigmaLimIsInfinity = Double.IsInfinity(sigmaLim);

			if (SigmaLimIsInfinity)
			{
				// Set WARNING TO state!!! calculations is not possible
				throw new IdeaInformationException(SyneLin.Connections.Properties.Resources.SafetyFactorZero);
			}

			if (kcoeff == 0.0)
			{
				throw new IdeaInformationException("Weld hardening coefficient shall not be 0. Check your model.");
			}

			if (eplTooSmall ||
				sigmaLimTooLarge ||
				kcoeff <= 0.0 ||
				kcoeff > 1)
			{
				ideaLogger.LogDebug("In method {methodName}: {epl}, {SigmaLim}, {weldFuw_MatNelLimit}, {kCoeff}, {CodeBridge}",
					methodName,
					epl,
					sigmaLim,
					weldFuw_MatNelLimit,
					kcoeff,
					codeBridge.ToString());
			}
		}

		/// <summary>
		/// Fills the given weld data object from the weld. Length is measured along Line1, and Fuw
		/// and ConnectedMatFu come from the caller's material strengths.
		/// </summary>
		private void SetWeldData(IWeld weld, double weldMatFu, double steelMatFu, ref IWeldData weldData)
		{
			weldData.Weld = weld.ToOpenWeld();
			weldData.Size = weld.Size;
			weldData.Fuw = weldMatFu;
			weldData.MaterialName = weld.Material.Name;
			weldData.ConnectedMatFu = steelMatFu;
			weldData.Length = GeomOperation.GetLength(weld.Geometry.Line1);
			weldData.ConnectedParts = weld.ConnectedParts;
		}

		private static bool IsConnectionModelFromMember(IConnectionModel connectionModel)
		{
			return connectionModel is SyneLin.Connections.Structure.MemberInSubstructureModel || connectionModel is SyneLin.Connections.Structure.ConnSubStructureModel;
		}

		/// <summary>
		/// Returns an empty list when the map is null or has no entry for the connector or plate.
		/// Otherwise it flattens every point list for that plate. Points are cast with as, so any
		/// that is not a Node is added as null.
		/// </summary>
		private IList<Node> GetContactNodes(int connectorId, IPlate plate, IDictionary<int, IDictionary<IPlate, IList<IList<IPoint3D>>>> internalContactPoints)
		{
			IList<Node> contactNodes = new List<Node>();
			if (internalContactPoints != null && internalContactPoints.TryGetValue(connectorId, out var contactPlatePoints))
			{
				
				if (!contactPlatePoints.TryGetValue(plate, out IList<IList<IPoint3D>> pss))
				{
					return contactNodes;
				}

				foreach (IList<IPoint3D> contactPoints in pss)
				{

					for (int j = 0; j < contactPoints.Count; j++)
					{
						contactNodes.Add(contactPoints[j] as Node);
					}
				}
			}

			return contactNodes;
		}

		/// <summary>
		/// Only one RBE3 is made per driving node, tracked in drivedPointsRbe3. Components stay
		/// "123456" when bore holes are off or when slip resistance is on with a link. Without slip
		/// resistance they become "3456" with a link or "456" without, with shear contact on. With
		/// slip resistance and no link they become "12456", with X free. Every contact node is
		/// added with weight 1.0.
		/// </summary>
		private void CoonectPointToMeshUnitRBE3(Node node, IList<Node> contactNodes, bool addLink, bool xfreelink, bool slipres, IAnalysisModel analysisModel)
		{
			if (!drivedPointsRbe3.Contains(node.Id))
			{

				IRbe3 rbe3 = new Rbe3();
				analysisModel.Rbes3.Add(rbe3);
				rbe3.ID = lastElemen1DId++;
				rbe3.GridNode = node.Id;

				rbe3.ComponentNumbers = "123456";
				if (slipres == false)
				{
					if (meshSetup.AddBoreHoles)
					{
						if (addLink == true)
						{
							rbe3.ComponentNumbers = "3456";
						}
						else
						{
							rbe3.ComponentNumbers = "456";
						}
						rbe3.ShearContact = true;
						((Rbe3)rbe3).ShearContactXfree = xfreelink;
					}
				}
				else
				{
					if (addLink == false)
					{
						rbe3.ComponentNumbers = "12456";
						rbe3.ShearContact = true;
						((Rbe3)rbe3).ShearContactXfree = true;
					}
				}

				drivedPointsRbe3.Add(rbe3.GridNode);
				foreach (var contactNode in contactNodes)
				{
					rbe3.AddWeight(contactNode.Id, 1.0d);
				}

			}
		}

		/// <summary>
		/// This pin variant also makes at most one RBE3 per node, always with shear contact. Its
		/// components are "3", or "36" when an edge link is requested.
		/// </summary>
		private void ConnectPointToMeshUnitRBE3Pin(Node node, IList<Node> contactNodes, bool addEdgeLinkToPin, IAnalysisModel analysisModel)
		{

			if (!drivedPointsRbe3.Contains(node.Id))
			{

				IRbe3 rbe3 = new Rbe3();
				analysisModel.Rbes3.Add(rbe3);
				rbe3.ID = lastElemen1DId++;
				rbe3.GridNode = node.Id;

				rbe3.ComponentNumbers = "3";
				if (addEdgeLinkToPin == true)
				{
					rbe3.ComponentNumbers = "36";
				}

				rbe3.ShearContact = true;
				drivedPointsRbe3.Add(rbe3.GridNode);
				foreach (var contactNode in contactNodes)
				{
					rbe3.AddWeight(contactNode.Id, 1.0d);
				}

			}

		}

		/// <summary>
		/// Only applies with the general diagram. Normal stiffnesses are base values times factors,
		/// and limit forces scale with tensile area. Example: Kt 100 and Ktn 0.5 give KTN 50.
		/// </summary>
		private void UpdateMaterialProperty(IPBush20 pbush, IConnector connector)
		{
			if (meshSetup.ApplyGeneralDiagram)
			{
				//percentage from Tensile Area + Property in Bolts
				double rTensileArea = connector.Properties.ConnectorTensileArea;
				pbush.KT = meshSetup.Kt;
				pbush.KTN = pbush.KT * meshSetup.Ktn;
				pbush.FLT = meshSetup.Flt * rTensileArea;

				pbush.KS = meshSetup.Ks;
				pbush.KSN = pbush.KS * meshSetup.Ksn;
				pbush.FLS = meshSetup.Fls * rTensileArea;
			}
		}


		/// <summary>
		/// Returns the absolute out-of-plane offset of plate1's origin point alone, measured in
		/// plate0's LCS.
		/// </summary>
		private double Distance(IPlate plate0, IPlate plate1)
		{
			IMatrix44 plate0Lcs = plate0.LCS;
			IPoint3D p = plate1.LCS.Origin;

			return Math.Abs(plate0Lcs.TransformToLCS(p).Z);
		}

		public IElementsList CreateElemList(IAnalysisModel analysisModel)
		{
			IElementsList elemList = new ElementsList();
			analysisModel.ElementsLists.Add(elemList);
			elemList.ID = lastElementListId++;
			return elemList;
		}

		/// <summary>
		/// Empty lists are collected first and removed afterwards, because removing inside the
		/// foreach would break the enumeration.
		/// </summary>
		public void UpdateElemList(IAnalysisModel analysisModel)
		{
			IList<IElementsList> rem = new List<IElementsList>();
			foreach (var elemList in analysisModel.ElementsLists)
			{
				if (!elemList.Items.Any())
				{
					rem.Add(elemList);
				};
			};

			foreach (var elemList in rem)
			{
				analysisModel.ElementsLists.Remove(elemList);
			}
		}

		/// <summary>
		/// Every call adds a new list, even for a plate already listed. A plate with no mapped 2D
		/// elements returns 0 and adds nothing.
		/// </summary>
		private int GetCreateElementList(int plateId, IAnalysisModel analysisModel)
		{
			IList<IFemElement2D> elem2Ds = null;
			if (analysisModel.MapStructuralElem2D.TryGetValue(plateId, out elem2Ds))
			{
				IElementsList elemList = new ElementsList();
				analysisModel.ElementsLists.Add(elemList);
				elemList.ID = lastElementListId++;
				foreach (IFemElement2D elem2D in elem2Ds)
				{
					elemList.Items.Add(elem2D.ID);
				}
				return elemList.ID;
			}
			else
			{
				// somethink wrong
				return 0;
			}
		}

		/// <summary>
		/// Returns the largest of lastPropertyId and the ids of all shells, 1D physical types and
		/// bushes, and does not store it. The model must be an AnalysisModelK2, or the cast throws
		/// InvalidCastException.
		/// </summary>
		public int GetLastProperty(IAnalysisModel analysisModel)
		{
			int maxPropertyId = lastPropertyId;
			foreach (Pshell pshell in ((AnalysisModelK2)analysisModel).Pshells)
			{
				if (maxPropertyId < pshell.ID)
				{
					maxPropertyId = pshell.ID;
				}
			}

			foreach (PhysicalType1DGeneral physical in ((AnalysisModelK2)analysisModel).PhysicalTypes1D)
			{
				if (maxPropertyId < physical.ID)
				{
					maxPropertyId = physical.ID;
				}
			}

			foreach (IPBush20 pbush in ((AnalysisModelK2)analysisModel).PBushs20)
			{
				if (maxPropertyId < pbush.ID)
				{
					maxPropertyId = pbush.ID;
				}
			}

			return maxPropertyId;
		}

		/// <summary>
		/// Takes the Id of the last node in the list without scanning. An empty list gives 0.
		/// </summary>
		private int GetMaxNodeId(IList<IPoint3D> analysisNodes)
		{
			var max = 0;

			if (analysisNodes.Count > 0)
			{
				max = analysisNodes[analysisNodes.Count - 1].Id;
			}

			return max;
		}
		/// <summary>
		/// Part 0 is treated as the area plate and part 1 as the edge plate. Only edge plates that
		/// are edge, ending or in-cut stiffeners qualify. Their normals must be parallel or
		/// opposite, with a sine of the angle within 1e-3 of 0. AddContact still applies its own
		/// thickness-distance check.
		/// </summary>
		private void AddWeldElementsContacts(IAnalysisModel analysisModel, IConnectionModel connectionModel, CancellationToken cancellationToken = default)
		{
			foreach (var wld in connectionModel.Welds)
			{
				if (wld.Value == null)
				{
					continue;
				}

				var weld = wld.Value;
				IPlate plateArea = weld.ConnectedParts[0] as IPlate;
				IPlate plateEdge = weld.ConnectedParts[1] as IPlate;

				if (plateEdge != null && plateArea != null)
				{
					if (plateEdge.PartType.HasFlag(ConnectionPartType.EdgeStiffener) ||
						 plateEdge.PartType.HasFlag(ConnectionPartType.EndingStiffener) ||
						 plateEdge.PartType.HasFlag(ConnectionPartType.StiffnerInCut)
						)
					{
						Vector3D v0 = plateEdge.LCS.AxisZ;
						Vector3D v1 = plateArea.LCS.AxisZ;

						var ang = GeomOperation.GetAngle(v0, v1);
						if (Extension.IsEqual(Math.Sin(ang), 0.0, 1e-3))
						{
							if (!ContainsContact(analysisModel, plateEdge, plateArea))
							{
								// heuristic to verify that the plates are related to a contact
								AddContact(analysisModel, plateEdge, plateArea);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Matches the pair in either stored order.
		/// </summary>
		private bool ContainsContact(IAnalysisModel analysisModel, IPlate plateEdge, IPlate plateArea)
		{
			foreach (var contactPair in analysisModel.MapContactPairs)
			{
				if ((plateEdge.UniqueId == contactPair.Item1) && (plateArea.UniqueId == contactPair.Item2))
				{
					return true;
				}

				if ((plateArea.UniqueId == contactPair.Item1) && (plateEdge.UniqueId == contactPair.Item2))
				{
					return true;
				}
			}

			return false;
		}




		/// <summary>
		/// Null and hollow welds are skipped. Beam internal welds are added only when UseMPC is
		/// set, and they pass true for the fifth argument. All calls share drivedPoints.
		/// </summary>
		public void AddWeldElements(IAnalysisModel analysisModel, IConnectionModel connectionModel)
		{
			foreach (var element in connectionModel.Welds)
			{
				IWeld wld = element.Value;
				if (wld == null)
				{
					continue;
				}

				if (wld.WeldType.HasFlag(WeldTypeCode.Hollow))
				{
					continue;
				}

				AddWeldElement(wld, drivedPoints, analysisModel, false, connectionModel);
			}

			foreach (var elementBeam in connectionModel.Beams)
			{
				IConnectedBeam beam = elementBeam.Value;
				foreach (KeyValuePair<int, IWeld> element in beam.InternalWelds)
				{
					IWeld wld = element.Value;
					if (wld.UseMPC)
					{
						AddWeldElement(wld, drivedPoints, analysisModel, true, connectionModel);
					}
				}
			}
		}

		/// <summary>
		/// Returns true as soon as any connected part is a beam.
		/// </summary>
		private bool RodWelded(IWeld wld)
		{
			foreach (object connectedPart in wld.ConnectedParts)
			{
				if (connectedPart is IConnectedBeam)
				{
					return true;
				}
			}


			return false;
		}
		/// <summary>
		/// Checks the weld's parts in order against rigid-link beams. It returns the RBE2 of the
		/// first beam that owns the part and has one mapped, or null if none match.
		/// </summary>
		private Rbe2 GetRigidPlateRbe2(IConnectionModel connectionModel, IWeld wld)
		{
			var beams = connectionModel.Beams.Values.Where(b => b.BeamType == BeamType.RigidLinks);

			foreach (var part in wld.ConnectedParts)
			{
				foreach (var beam in beams)
				{
					if (beam.Plates.Values.Contains(part as IPlate) && mapRigidPlateBeamWithRbe2.TryGetValue(beam.UniqueId, out var rbe))
					{
						return rbe;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Uses the connectionModel field, not a parameter. On the first uncoiled beam that holds
		/// the plate, all of that beam's plates are appended and the method returns true.
		/// </summary>
		private bool PlateAreaUncoiledPart(IPlate plateArea, IList<IPlate> uncoiledPlates)
		{
			if (connectionModel != null)
			{
				foreach (var element in connectionModel.Beams)
				{
					if (element.Value.IsUncoiled)
					{
						foreach (var p in element.Value.Plates)
						{
							if (p.Value == plateArea)
							{
								uncoiledPlates.AddRange(element.Value.Plates.Values);
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Moves segPoint in place by 0.0002 along local X of an LCS built from the weld end nearer
		/// to it toward the farther end. Callers that hold the point see the change.
		/// </summary>
		private void AdaptSegPoint(IWeld wld, IPoint3D segPoint)
		{
			var e0 = GeomOperation.Distance(segPoint, wld.Geometry.Line1[0].StartPoint);
			var e1 = GeomOperation.Distance(segPoint, wld.Geometry.Line1[0].EndPoint);
			if (e0 < e1)
			{
				Matrix44 weldLcs = GeomOperation.GetLCSMatrix(wld.Geometry.Line1[0].StartPoint, wld.Geometry.Line1[0].EndPoint);
				IPoint3D check = weldLcs.TransformToLCS(segPoint);
				check.X += 0.0002;
				check = weldLcs.TransformToGCS(check);
				segPoint.X = check.X;
				segPoint.Y = check.Y;
				segPoint.Z = check.Z;
			}
			else
			{

				Matrix44 weldLcs = GeomOperation.GetLCSMatrix(wld.Geometry.Line1[0].EndPoint, wld.Geometry.Line1[0].StartPoint);
				IPoint3D check = weldLcs.TransformToLCS(segPoint);
				check.X += 0.0002;
				check = weldLcs.TransformToGCS(check);
				segPoint.X = check.X;
				segPoint.Y = check.Y;
				segPoint.Z = check.Z;
			}


		}

		/// <summary>
		/// The weld end nearest segPoint is spread into points, which are then kept only if they
		/// fall inside the area plate. Only Line1[0] is used for this.
		/// </summary>
		private void HolePiping(IList<IPoint3D> rweldedPoints, IWeld wld, IPoint3D segPoint, Matrix44 lcsRegion, Matrix44 lcsEdge, IPlate plateEdge, IPlate plateArea)
		{
			IPoint3D rod = null;
			if (wld.Geometry != null && wld.Geometry.Line1 != null)
			{
				var e0 = GeomOperation.Distance(segPoint, wld.Geometry.Line1[0].StartPoint);
				var e1 = GeomOperation.Distance(segPoint, wld.Geometry.Line1[0].EndPoint);
				IList<IPoint3D> tmppoints;

				if (e0 < e1)
				{
					rod = wld.Geometry.Line1[0].StartPoint;
					tmppoints = SpreadWeldToPoints(lcsRegion, lcsEdge, rod, plateEdge.Thickness, plateArea.Thickness, wld.Size, RodWeldEdge.notRodWeldInPlateHole);
					tmppoints = GetPointsInside(lcsRegion, lcsEdge, plateArea.Geometry, plateEdge.Thickness, tmppoints);
				}
				else
				{
					rod = wld.Geometry.Line1[0].EndPoint;
					tmppoints = SpreadWeldToPoints(lcsRegion, lcsEdge, rod, plateEdge.Thickness, plateArea.Thickness, wld.Size, RodWeldEdge.notRodWeldInPlateHole);
					tmppoints = GetPointsInside(lcsRegion, lcsEdge, plateArea.Geometry, plateEdge.Thickness, tmppoints);
				}

				// Welds longer than 1.5 times MaxSize contribute no points. Example: MaxSize 0.01
				// means welds over 0.015 add nothing.
				if (GeomOperation.GetLength(wld.Geometry.Line1) > meshSetup.MaxSize * 1.5)
				{
					tmppoints.Clear();
				}

				rweldedPoints.AddRange(tmppoints);
			}
		}

		/// <summary>
		/// Segments are compared by reference, so only the same segment object found among the
		/// region's openings counts as a hole edge.
		/// </summary>
		private bool IsHole(ISegment3D segEdge, IRegion3D region3D)
		{
			foreach (IPolyLine3D polyLine in region3D.Openings)
			{
				foreach (ISegment3D seg in polyLine.Segments)
				{
					if (seg == segEdge)
					{
						return true;
					}
				}
			}

			return false;
		}

		public Point3D GetMidPoint(IPoint3D p1, IPoint3D p2)
		{
			double half = 0.5;
			return new Point3D(half * (p1.X + p2.X), half * (p1.Y + p2.Y), half * (p1.Z + p2.Z));
		}

	}
}
