/*
 * Builds parts of a finite element model of a connection. It flips the node order of base plate
 * and subsoil shell elements whose normals disagree with the plate or concrete block axes, and
 * ties each shear iron to the model through an RBE3 or a CBcond edge condition. In both cases it
 * adds three stiff springs at a mid-length node and records their IDs per base plate in
 * MapShearSprings, which SetSpringStiffness later reads to soften them. It also fills the
 * nonlinear solver parameters from the mesh setup, rebuilds load cases, creates the code bridge
 * and lists the structural members in the order beams, plates, then weld plates. Element and
 * coordinate system IDs come from the shared counters lastElemen1DId and lastCord2RId.
 * SetNelParams reads the meshSetup field, so that field must be set first, as
 * GetCreatedStructMembers does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.CodeEditions;

using Member2D = CI.StructModel.Structure.IMember2D;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.SharedSettings;

namespace AnalysisModelCreator
{
	public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
	{
		/// <summary>
		/// Works base plate by base plate. First it aligns the plate's own elements with the plate
		/// LCS. Then, when the plate sits on a concrete block, it aligns the plate or subsoil
		/// elements with the block surface chosen by the anchor grid. Each correction reverses node
		/// order through SwitchOrientation.
		/// </summary>
		private void AddElementOrientation(IAnalysisModel analysisModel, IConnectionModel connectionModel)
		{
			// flippedPlateIds keeps the first check from flipping a plate twice.
			// processedSubsoilIds makes a subsoil that is listed under several base plates get
			// handled only once.
			List<int> flippedPlateIds = new List<int>();
			List<int> processedSubsoilIds = new List<int>();
			foreach (KeyValuePair<IPlate, IConcreteBlock> basePlate in AnalysisModelCreatorOperations.GetBasePlates(connectionModel))
			{
				IMatrix44 lCS = basePlate.Key.LCS;
				// Element plane axes are derived from the first element's nodes, so the check
				// assumes all elements of the plate share that winding.
				IMatrix44 matrixPlaneFemElem = GetMatrixPlaneFemElem(analysisModel, basePlate.Key.UniqueId);

				// rozdílná orientace
				if (CI.Geometry3D.GeomOperation.IsCollinear(lCS.AxisZ, matrixPlaneFemElem.AxisZ, 0.0001)
					&& !CI.Geometry3D.GeomOperation.IsEqual(lCS.AxisZ, matrixPlaneFemElem.AxisZ, 0.0001)
					&& !flippedPlateIds.Contains(basePlate.Key.UniqueId))
				{ 
					// The axes lie on one line but are not equal, so the element normal points
					// against the plate Z axis.
					flippedPlateIds.Add(basePlate.Key.UniqueId);
					// změnit orientaci elementů se všem prvkům
					if (analysisModel.MapStructuralElem2D.TryGetValue(basePlate.Key.UniqueId, out var plateElements))
					{
						foreach (IFemElement2D element in plateElements)
						{
							SwitchOrientation(element);
						}
					}
				}

				// prvky plachců mají jinou orientaci než element
				// může byt jiná než orientace součásti base plate
				if (basePlate.Value != null 
					&& analysisModel.MapSubsoil.TryGetValue(basePlate.Key.UniqueId, out var subsoilIds))
				{
					foreach (int subsoilId in subsoilIds)
					{
						// A found anchor grid replaces lCS with the concrete block LCS. The
						// replacement persists for the remaining subsoil IDs of this plate and
						// feeds the comparison below.
						IAnchorGrid anchorGrid = AnchorGridSubs(subsoilId, connectionModel, analysisModel);
						if (anchorGrid != null)
						{ 
							// IMPORTANT: Because of anchors changed orientation
							lCS = anchorGrid.ConcreteBlock.LCS;
						}
						if (!processedSubsoilIds.Contains(subsoilId))
						{
							processedSubsoilIds.Add(subsoilId);
							// A subsoil ID equal to the plate ID means the plate elements
							// themselves act as the subsoil surface. They are compared against the
							// block surface selected by the plate's anchor grid.
							if (basePlate.Key.UniqueId == subsoilId)
							{
								IAnchorGrid basePlateAnchorGrid = connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>().FirstOrDefault((IAnchorGrid g) => g.BasePlate == basePlate.Key);
								if (basePlateAnchorGrid != null)
								{
									IMatrix44 selectedSurfaceLCS = basePlateAnchorGrid.ConcreteBlock.GetSelectedSurfaceLCS(basePlateAnchorGrid.ConcreteBlockSurfaceId);
									// The flip happens on any inequality of the Z axes, not only
									// an exact reversal.
									if (!CI.Geometry3D.GeomOperation.IsEqual(lCS.AxisZ, selectedSurfaceLCS.AxisZ, 0.0001) && analysisModel.MapStructuralElem2D.TryGetValue(basePlate.Key.UniqueId, out var basePlateElements))
									{
										foreach (IFemElement2D element in basePlateElements)
										{
											SwitchOrientation(element);
										}
									}
								}
							}
							else
							{
								// A separate subsoil uses its own element plane, compared with the
								// selected block surface rather than with lCS.
								IMatrix44 subsoilLCS = GetMatrixPlaneFemElem(analysisModel, subsoilId);
								IAnchorGrid basePlateAnchorGrid = connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>().FirstOrDefault((IAnchorGrid g) => g.BasePlate == basePlate.Key);
								if (basePlateAnchorGrid != null && !CI.Geometry3D.GeomOperation.IsEqual(basePlateAnchorGrid.ConcreteBlock.GetSelectedSurfaceLCS(basePlateAnchorGrid.ConcreteBlockSurfaceId).AxisZ, subsoilLCS.AxisZ, 0.0001) && analysisModel.MapStructuralElem2D.TryGetValue(subsoilId, out var subsoilElements))
								{
									foreach (IFemElement2D element in subsoilElements)
									{
										SwitchOrientation(element);
									}
								}
							}
						}
					}
				}
			}
		}

		private IMatrix44 GetMatrixPlaneFemElem(IAnalysisModel analysisModel, int uniqueId)
		{
			// Any() guarantees FirstOrDefault returns an element, so the node lookups below have a
			// source.
			if (analysisModel.MapStructuralElem2D.TryGetValue(uniqueId, out var elements) && elements.Any())
			{
				IFemElement2D femElement2D = elements.FirstOrDefault();
				CI.Geometry3D.IPoint3D node0 = analysisModel.MapedNodes[femElement2D.IdNode0];
				CI.Geometry3D.IPoint3D node1 = analysisModel.MapedNodes[femElement2D.IdNode1];
				CI.Geometry3D.IPoint3D node2 = analysisModel.MapedNodes[femElement2D.IdNode2];
				// The Z axis follows the order of nodes 0, 1 and 2, which is why reversing node
				// order in SwitchOrientation reverses this axis.
				return CI.Geometry3D.GeomOperation.GetLCSMatrix(node0, node1, node2, Plane.XY);
			}

			// A plate without mapped elements yields a fresh Matrix44, so the orientation checks
			// compare against that default.
			return new Matrix44();
		}

		/// <summary>
		/// Reversing the node sequence reverses the winding and so the element normal. For example,
		/// quad nodes 5,6,7,8 become 8,7,6,5, and triangle nodes 5,6,7 become 7,6,5.
		/// </summary>
		private void SwitchOrientation(IFemElement2D elem)
		{
			if (elem.IsQuad4)
			{
				// The array snapshots the old IDs first; assigning the properties directly would
				// overwrite IdNode0 before it is read for the last slot.
				int[] reversedQuadNodes = new int[4] { elem.IdNode3, elem.IdNode2, elem.IdNode1, elem.IdNode0 };
				elem.IdNode0 = reversedQuadNodes[0];
				elem.IdNode1 = reversedQuadNodes[1];
				elem.IdNode2 = reversedQuadNodes[2];
				elem.IdNode3 = reversedQuadNodes[3];
				return;
			}

			int[] reversedTriangleNodes = new int[3] { elem.IdNode2, elem.IdNode1, elem.IdNode0 };
			elem.IdNode0 = reversedTriangleNodes[0];
			elem.IdNode1 = reversedTriangleNodes[1];
			elem.IdNode2 = reversedTriangleNodes[2];
		}

		public void SetCodeBridge(IAnalysisModel analysisModel, ISteelSettingsProvider steelSettingsProvider, ICodeEditionData codeEditionData)
		{
			// The mesh setup stores the design code as a number, and it is cast to CodeType for
			// the factory.
			CodeType designCode = (CodeType)analysisModel.MeshSetupData.DesignCode;
			codeBridge = AnalysisModelCreatorConnection.CodeBridgeFactory.CreateCodeBridge(designCode, steelSettingsProvider, codeEditionData, analysisModel.MeshSetupData.AnalysisCheck);
		}

		private void SetNelParams(IAnalysisModel analysisModel, int subCaseId)
		{
			// Only the first NlParm6 entry is used, and one is created when the list is empty.
			INlparm6 nlparm = analysisModel.NlParm6s.FirstOrDefault();
			if (nlparm == null)
			{
				analysisModel.NlParm6s.Add(new Nlparm6());
				nlparm = analysisModel.NlParm6s.FirstOrDefault();
			}

			nlparm.ID = subCaseId;
			nlparm.Ucrit = meshSetup.StopAtLimitStrain;
			nlparm.Miter = meshSetup.NumberIterations;
			nlparm.Mdiv = meshSetup.Mdiv;
			// Contact elements need at least 15 iterations. A setup of 10 iterations becomes 15
			// when contacts exist, while 20 stays 20.
			if (analysisModel.ContactElements.Count > 0 && meshSetup.NumberIterations < 15)
			{
				nlparm.Miter = 15;
			}

			nlparm.NumIn = meshSetup.NumberOfLoadSteps;
			nlparm.Fmax = 1.0;
			if (nlparm is Nlparm6 nlparm6)
			{
				nlparm6.ExconAll = false;
			}
		}

		public void UpdateLoad(IConnectionCalcCase connectionCaseModel, IAnalysisModel analysisModel, double factor)
		{
			// Clearing first means the model ends up holding only the cases added by AddLoad for
			// this calculation case and factor.
			analysisModel.LoadCases.Clear();
			AddLoad(analysisModel, connectionCaseModel, factor);
		}

		public void UpdateLoadCapacity(IConnectionCalcCase connectionCaseModel, IAnalysisModel analysisModel)
		{
			analysisModel.LoadCases.Clear();
			AddLoadCapacity(analysisModel, connectionCaseModel);
		}

		public IList<Member2D> GetCreatedStructMembers(IConnectionModel connectionModel, IAnalysisModel analysisModel)
		{
			// An already assigned connection model is kept, so the argument is only a fallback.
			if (this.connectionModel == null)
				this.connectionModel = connectionModel;

			meshSetup = analysisModel.MeshSetupData;

			IDictionary<CI.StructModel.Structure.IMember2D, double> beamRegions = GetBeamRegions(connectionModel.Beams, connectionModel.Welds, null);
			IDictionary<CI.StructModel.Structure.IMember2D, double> plateRegions = GetPlateRegions(connectionModel, connectionModel.Welds, null);
			// Subsoil regions are added into plateRegions, so they are listed among the plate
			// members.
			AddSubsoilRegions(null, connectionModel, plateRegions, null);

			var structuralMembers2D = beamRegions.Keys.ToList();
			foreach (var plateMember in plateRegions.Keys)
			{
				structuralMembers2D.Add(plateMember);
			}


			// Fewer members than mapped 2D elements means helper weld plates were meshed too, so
			// they are appended after beams and plates.
			if (structuralMembers2D.Count < analysisModel.MapStructuralElem2D.Count)
			{
				// vznikly i pomocne prvky pro zjednoduseni geometrie
				foreach (IPlate weldPlate in AnalysisModelCreatorOperations.CreateModelWeldPlate(connectionModel))
				{
					// The as cast adds null for any weld plate that does not implement IMember2D.
					structuralMembers2D.Add(weldPlate as CI.StructModel.Structure.IMember2D);
				}
			}
			return structuralMembers2D;
		}

		private void AddShearIronCond(IAnalysisModel analysisModel, IConnectionModel connectionModel)
		{
			// Only non-rod beams flagged ShearIron get a condition.
			foreach (KeyValuePair<int, IConnectedBeam> beam in connectionModel.Beams)
			{
				if (beam.Value.IsRod() || !beam.Value.BeamType.HasFlag(BeamType.ShearIron))
				{
					continue;
				}

				double groutThickness = AnalysisModelCreatorOperations.GroudingThickness(connectionModel, beam.Value);
				PolyLine3D polyLine3D = new PolyLine3D(beam.Value.ReferenceLine);
				double length = CI.Geometry3D.GeomOperation.GetLength(beam.Value.ReferenceLine);
				IPlate plate = AnalysisModelCreatorOperations.ConnectedBasePlate(connectionModel, beam.Value);
				if (plate == null)
				{
					continue;
				}

				// In the plate LCS, the end with the smaller |Z| is the one nearer the plate
				// plane, and that end is shortened by the grout thickness.
				IPoint3D localStart = plate.LCS.TransformToLCS(polyLine3D.Segments.FirstOrDefault().StartPoint);
				IPoint3D localEnd = plate.LCS.TransformToLCS(polyLine3D.Segments.LastOrDefault().EndPoint);
				IPoint3D farEnd = beam.Value.ReferenceLine.Segments.FirstOrDefault().EndPoint;
				int tipEnd = 1;
				if (Math.Abs(localStart.Z) < Math.Abs(localEnd.Z))
				{
					// For length 200 and grout 20, parameter = 1 - 180/200 = 0.1, so the start
					// moves 20 along the line. The other branch uses 180/200 = 0.9 for the end.
					double distance = length - groutThickness;
					double parameter = 1.0 - distance / length;
					polyLine3D.Segments.FirstOrDefault().StartPoint = CI.Geometry3D.GeomOperation.GetPointOnPolyLine(beam.Value.ReferenceLine, parameter);
				}
				else
				{
					// tipEnd records which end is the tip, and farEnd is the far end used to find
					// supported edges.
					tipEnd = 0;
					// The start is the far end here, while the first branch takes the end point of
					// the first segment.
					farEnd = beam.Value.ReferenceLine.Segments.FirstOrDefault().StartPoint;
					double parameter = (length - groutThickness) / length;
					polyLine3D.Segments.LastOrDefault().EndPoint = CI.Geometry3D.GeomOperation.GetPointOnPolyLine(beam.Value.ReferenceLine, parameter);
				}

				// The node sits at the middle of the shortened line, so it lies below the grout
				// layer.
				IPoint3D pointOnPolyLine = CI.Geometry3D.GeomOperation.GetPointOnPolyLine(polyLine3D, 0.5);
				Node node = AddNodeGeneratedReturned(pointOnPolyLine, analysisModel.Nodes);
				// The supported edges are plate edges lying at the far end's local Z.
				IList<SupportedEdge> source = SupportedEdgesSlg(beam.Value, farEnd, plate.LCS);
				IMatrix44 matrix = CreateSeSystem(beam.Value, tipEnd);
				CBcond cBcond = new CBcond();
				cBcond.ID = lastElemen1DId++;
				// The unit length is the larger cross-section extent; for bounds 40 by 120 it is
				// 120.
				cBcond.UnitLength = Math.Max(beam.Value.CrossSection.Bounds.Width, beam.Value.CrossSection.Bounds.Height);
				cBcond.Multiply = 0.1;
				cBcond.ND = 10;
				cBcond.GC = node.Id;
				// CreateSeSystem receives tipEnd, so the condition's coordinate system depends on
				// which end touches the plate.
				cBcond.CID = AddNodeCoordSystem(analysisModel, matrix);
				cBcond.Edges = new List<Edge>();
				IDictionary<int, Tuple<IPoint3D, IPoint3D>> mapEdges = new Dictionary<int, Tuple<IPoint3D, IPoint3D>>();
				List<IPlate> plates = source.Select((SupportedEdge b) => b.Plate).ToList();
				foreach (SupportedEdge supportedEdge in source)
				{
					AddCondEdges(cBcond, beam.Value, supportedEdge, mapEdges, plates, analysisModel, connectionModel);
				}

				// The condition is kept only when edges were found, and only an AnalysisModelK2
				// stores it.
				if (cBcond.Edges.Count > 0)
				{
					UpdateEdges(cBcond.Edges, mapEdges);
					(analysisModel as AnalysisModelK2)?.CBconds.Add(cBcond);
				}

				// The shear directions follow the base plate axes, turned about Z by the shear
				// iron rotation when one is defined.
				IMatrix44 iMatrix = new Matrix44(plate.LCS);
				IShearIron iShearIron = AnalysisModelCreatorOperations.ShearIronData(plate, connectionModel);
				if (iShearIron != null)
				{
					iMatrix.Rotate(iShearIron.Rotation, iMatrix.AxisZ);
				}

				iMatrix.Origin = node;

				// McID gives the node a coordinate system whose origin is the node itself.
				node.McID = BasePlateCoord(iMatrix, node, analysisModel);
				// Stiffness 1e10 in components 1, 2 and 6 fixes the two in-plane translations and
				// the rotation about Z. SetSpringStiffness may later lower it.
				int springXId = AddSpring(analysisModel, node.Id, 10000000000.0, 1);
				int springYId = AddSpring(analysisModel, node.Id, 10000000000.0, 2);
				int springRzId = AddSpring(analysisModel, node.Id, 10000000000.0, 6);
				List<int> springIds = new List<int> { springXId, springYId, springRzId };
				// IDs are appended without a duplicate check, unlike in AddShearIron.
				if (analysisModel.MapShearSprings.TryGetValue(plate.UniqueId, out var plateSpringIds))
				{
					plateSpringIds.AddRange(springIds);
				}
				else
				{
					analysisModel.MapShearSprings.Add(plate.UniqueId, springIds);
				}
			}
		}

		/// <summary>
		/// Returns at most one edge per plate: the first outline segment whose both ends share the
		/// reference point's local Z within 1e-4. A plate with no such segment contributes nothing.
		/// </summary>
		private IList<SupportedEdge> SupportedEdgesSlg(IConnectedBeam beam, IPoint3D edgePoint, IMatrix44 lcs)
		{
			IList<SupportedEdge> edges = new List<SupportedEdge>();
			IPoint3D tipPoint = lcs.TransformToLCS(edgePoint);
			foreach (var plate in beam.Plates)
			{
				foreach (ISegment3D segment in plate.Value.Geometry.Outline.Segments)
				{
					IPoint3D localStart = lcs.TransformToLCS(segment.StartPoint);
					IPoint3D localEnd = lcs.TransformToLCS(segment.EndPoint);
					if (localStart.Z.IsEqual(tipPoint.Z, 0.0001) 
						&& localEnd.Z.IsEqual(tipPoint.Z, 0.0001))
					{
						SupportedEdge edge = new SupportedEdge
						{
							Plate = plate.Value,
							Segment = segment,
							Position = 1.0
						};
						edges.Add(edge);
						break;
					}
				}
			}

			return edges;
		}

		/// <summary>
		/// Same end selection and springs as AddShearIronCond, but the beam is tied through an RBE3
		/// instead of an edge condition.
		/// </summary>
		private void AddShearIron(IAnalysisModel analysisModel, IConnectionModel connectionModel)
		{
			foreach (KeyValuePair<int, IConnectedBeam> beam in connectionModel.Beams)
			{
				if (beam.Value.IsRod() || !beam.Value.BeamType.HasFlag(BeamType.ShearIron))
				{
					continue;
				}

				double groutThickness = AnalysisModelCreatorOperations.GroudingThickness(connectionModel, beam.Value);
				PolyLine3D polyLine3D = new PolyLine3D(beam.Value.ReferenceLine);
				double length = CI.Geometry3D.GeomOperation.GetLength(beam.Value.ReferenceLine);
				// Beams that already carry SupportedEdges are skipped here.
				if (beam.Value.SupportedEdges != null)
				{
					continue;
				}

				IPlate plate = AnalysisModelCreatorOperations.ConnectedBasePlate(connectionModel, beam.Value);
				if (plate == null)
				{
					continue;
				}

				IPoint3D localStart = plate.LCS.TransformToLCS(polyLine3D.Segments.FirstOrDefault().StartPoint);
				IPoint3D localEnd = plate.LCS.TransformToLCS(polyLine3D.Segments.LastOrDefault().EndPoint);
				if (Math.Abs(localStart.Z) < Math.Abs(localEnd.Z))
				{
					double distance = length - groutThickness;
					double parameter = 1.0 - distance / length;
					polyLine3D.Segments.FirstOrDefault().StartPoint = CI.Geometry3D.GeomOperation.GetPointOnPolyLine(beam.Value.ReferenceLine, parameter);
				}
				else
				{
					double parameter = (length - groutThickness) / length;
					polyLine3D.Segments.LastOrDefault().EndPoint = CI.Geometry3D.GeomOperation.GetPointOnPolyLine(beam.Value.ReferenceLine, parameter);
				}
				IPoint3D pointOnPolyLine = CI.Geometry3D.GeomOperation.GetPointOnPolyLine(polyLine3D, 0.5);
				Node masterNode = AddNodeGeneratedReturned(pointOnPolyLine, analysisModel.Nodes);
				// The RBE3 makes the master node carry the weighted motion of the beam's nodes.
				AddShearIronRBE3(masterNode, beam.Value, analysisModel);
				IMatrix44 iMatrix = new Matrix44(plate.LCS);
				IShearIron iShearIron = AnalysisModelCreatorOperations.ShearIronData(plate, connectionModel);
				if (iShearIron != null)
				{
					iMatrix.Rotate(iShearIron.Rotation, iMatrix.AxisZ);
				}

				iMatrix.Origin = masterNode;

				masterNode.McID = BasePlateCoord(iMatrix, masterNode, analysisModel);
				int springXId = AddSpring(analysisModel, masterNode.Id, 10000000000.0, 1);
				int springYId = AddSpring(analysisModel, masterNode.Id, 10000000000.0, 2);
				int springRzId = AddSpring(analysisModel, masterNode.Id, 10000000000.0, 6);
				List<int> springIds = new List<int> { springXId, springYId, springRzId };
				// Existing plate lists receive only IDs they do not yet hold.
				if (analysisModel.MapShearSprings.TryGetValue(plate.UniqueId, out var plateSpringIds))
				{
					foreach (int springId in springIds)
					{
						if (!plateSpringIds.Contains(springId))
						{
							plateSpringIds.Add(springId);
						}
					}
				}
				else
				{
					analysisModel.MapShearSprings.Add(plate.UniqueId, springIds);
				}
			}
		}

		public void SetSpringStiffness(IConnectionModel connectionModel, IAnalysisModel analysisModel)
		{
			// ToDictionary requires unique spring IDs; a duplicate ID throws.
			Dictionary<int, ISpring> springsById = analysisModel.Springs.ToDictionary((ISpring b) => b.ID, (ISpring b) => b);
			foreach (IAnchorGrid basePlateAnchoring in AnalysisModelCreatorOperations.GetBasePlateAnchorings(connectionModel))
			{
				// Only anchorings where welds transmit the shear have their springs softened.
				if (basePlateAnchoring.ShearForceTransfer == ShearForceTransferMethods.WeldsTransmitShearForces)
				{
					IPlate plate = AnalysisModelCreatorOperations.AnchorBasePlateFoundation(basePlateAnchoring);
					if (plate != null && analysisModel.MapShearSprings.TryGetValue(plate.UniqueId, out var springIds))
					{
						foreach (int springId in springIds)
						{
							if (springsById.TryGetValue(springId, out var spring))
							{
								// Stiffness drops from 1e10 to 100, leaving shear to be carried by
								// the welds.
								spring.Stiffness = 100.0;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Ties nodes on the far plate edges rigidly in all six components, recording each node in
		/// drivedPoints and drivedPointsRbe2.
		/// </summary>
		[Obsolete]
		private void AddShearIronRBE2(Node masterNode, IConnectedBeam beam, IAnalysisModel analysisModel)
		{
			IList<ISegment3D> segments = SupportedEdgesShearIron(beam);
			Rbe2 rbe = new Rbe2();
			rbe.ID = lastElemen1DId++;
			rbe.GridNode = masterNode.Id;
			rbe.ComponentNumbers = "123456";
			foreach (ISegment3D segment in segments)
			{
				if (!analysisModel.MapLineNodes.TryGetValue(segment, out var segmentNodes))
				{
					continue;
				}

				foreach (IPoint3D segmentNode in segmentNodes)
				{
					int id = segmentNode.Id;
					if (!rbe.GridNodes.Contains(id))
					{
						rbe.GridNodes.Add(id);
						drivedPoints.Add(id);
						drivedPointsRbe2.Add(id);
					}
				}
			}

			if (rbe.GridNodes.Any())
			{
				(analysisModel as AnalysisModelK2).Rbes.Add(rbe);
			}
		}

		/// <summary>
		/// Uses the same edge nodes as the RBE2 variant, but through a shear-contact RBE3 with
		/// weight 1 per node.
		/// </summary>
		[Obsolete]
		private void AddShearIronRBE3Edge(Node masterNode, IConnectedBeam beam, IAnalysisModel analysisModel)
		{
			IList<ISegment3D> segments = SupportedEdgesShearIron(beam);
			Rbe3 rbe = new Rbe3();
			rbe.ID = lastElemen1DId++;
			rbe.GridNode = masterNode.Id;
			rbe.ComponentNumbers = "123456";
			rbe.ShearContact = true;
			double weight = 1.0;
			foreach (ISegment3D segment in segments)
			{
				if (!analysisModel.MapLineNodes.TryGetValue(segment, out var segmentNodes))
				{
					continue;
				}
				foreach (IPoint3D segmentNode in segmentNodes)
				{
					int id = segmentNode.Id;
					if (!rbe.GridNodes.Contains(id))
					{
						rbe.AddWeight(id, weight);
						drivedPoints.Add(id);
					}
				}
			}

			if (rbe.GridNodes.Any())
			{
				(analysisModel as AnalysisModelK2).Rbes3.Add(rbe);
			}
		}

		/// <summary>
		/// Nodes already used as grid nodes by existing RBE3s are excluded, so a node is never
		/// weighted by two RBE3 elements. If all beam nodes are taken, no element is added.
		/// </summary>
		private void AddShearIronRBE3(Node masterNode, IConnectedBeam beam, IAnalysisModel analysisModel)
		{
			IList<int> nodeIds = BeamNodes(beam, analysisModel);
			// The collection covers every RBE3 already in the model, not only weld ones.
			IList<int> usedGridNodes = WeldGridNodes(analysisModel.Rbes3);
			Rbe3 rbe = new Rbe3();
			rbe.ID = lastElemen1DId++;
			rbe.GridNode = masterNode.Id;
			rbe.ComponentNumbers = "123456";
			rbe.ShearContact = true;
			double weight = 1.0;
			foreach (int id in nodeIds)
			{
				if (!usedGridNodes.Contains(id))
				{
					rbe.AddWeight(id, weight);
				}
			}

			if (rbe.GridNodes.Any())
			{
				(analysisModel as AnalysisModelK2)?.Rbes3.Add(rbe);
			}
		}

		/// <summary>
		/// Flattens the grid node IDs of all given RBE3s, and duplicates stay in the list.
		/// </summary>
		private IList<int> WeldGridNodes(IList<IRbe3> rbes3)
		{
			List<int> gridNodes = new List<int>();
			foreach (IRbe3 rbe in rbes3)
			{
				foreach (int gridNode in rbe.GridNodes)
				{
					gridNodes.Add(gridNode);
				}
			}

			return gridNodes;
		}

		/// <summary>
		/// Moves the beam LCS to the connection point and keeps outline segments that lie at
		/// constant local X. Of those, it keeps the ones at a distance from the connection point
		/// equal to or beyond the beam length.
		/// </summary>
		private IList<ISegment3D> SupportedEdgesShearIron(IConnectedBeam beam)
		{
			IList<ISegment3D> segments = new List<ISegment3D>();
			double length = CI.Geometry3D.GeomOperation.GetLength(beam.ReferenceLine);
			IMatrix44 iMatrix = new Matrix44(beam.LCS);
			iMatrix.Origin = beam.ConnectionPoint;
			foreach (KeyValuePair<int, IPlate> plate in beam.Plates)
			{
				foreach (ISegment3D segment in plate.Value.Geometry.Outline.Segments)
				{
					IPoint3D localStart = iMatrix.TransformToLCS(segment.StartPoint);
					IPoint3D localEnd = iMatrix.TransformToLCS(segment.EndPoint);
					if (localStart.X.IsEqual(localEnd.X, 0.0001))
					{
						double axialDistance = Math.Abs(localStart.X);
						// For length 100, a segment at x = -100 or x = 130 is kept, while one at x
						// = 50 is not.
						if (axialDistance.IsEqual(length, 0.0001) || axialDistance > length)
						{
							segments.Add(segment);
						}
					}
				}
			}

			return segments;
		}

		/// <summary>
		/// Defines a Cord2R by an origin, a point on the Z axis and a point in the XZ plane. Both
		/// points are taken one unit along the local axes and converted to global coordinates.
		/// </summary>
		private int BasePlateCoord(IMatrix44 lcs, CI.Geometry3D.IPoint3D geoPoint, IAnalysisModel analysisModel)
		{
			CI.Geometry3D.IPoint3D pointZX = new Point3D(1.0, 0.0, 0.0);
			CI.Geometry3D.IPoint3D pointZ = new Point3D(0.0, 0.0, 1.0);
			pointZ = lcs.TransformToGCS(pointZ);
			pointZX = lcs.TransformToGCS(pointZX);
			Cord2R cord2R = new Cord2R();
			// The origin is geoPoint, and callers set lcs.Origin to that same node so the axis
			// points are measured from it.
			cord2R.PointOrigin = geoPoint;
			cord2R.PointZ = pointZ;
			cord2R.PointZX = pointZX;
			cord2R.ID = lastCord2RId++;
			analysisModel.Cord2Rs.Add(cord2R);
			return cord2R.ID;
		}
	}
}
