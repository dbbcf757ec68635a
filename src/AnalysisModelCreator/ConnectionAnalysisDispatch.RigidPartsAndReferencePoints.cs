/*
 * Builds parts of a finite-element analysis model from a connection model: materials, beam and
 * plate elements, rigid quad plates for hinged beams, supports for those plates, and reference
 * points. Reference points are master nodes tied to supported edge nodes by RBE2 links.
 * AddBeamElementsStructure is the main entry. It stores the connection model and mesh setup on the
 * instance, sets the code bridge and adds materials. It then adds beam elements for non-hinged
 * beams, rigid plates for hinged beams, calls InitializeData, and adds reference points last. RBE
 * element ids come from the shared counter lastElemen1DId, which is post-incremented each time an
 * RBE is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AnalysisModel;
using CI;
using CI.StructModel.CodeEditions;
using SyneLin.Connections.Model;
using CI.StructModel.Structure;
using CI.BasicTypes;
using CI.StructModel;
using CI.DataModel;
using CI.Geometry3D;
using PrideZa.Diagnostics;
using PrideZa.ConnectionBasicTypes.SharedSettings;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
	{		
		public void AddBeamElementsStructure(IAnalysisModel analysisModel, IConnectionModel connectionModel, SolverAnalysisType analysisType, ISteelSettingsProvider steelSettingsProvider, ICodeEditionData codeEditionData)
		{
			// Stored on the instance so members that take no model parameter can still reach it.
			this.connectionModel = connectionModel;
			analysisModel.AnalysisType = analysisType;
			meshSetup = analysisModel.MeshSetupData;

			SetCodeBridge(analysisModel, steelSettingsProvider, codeEditionData);

			AddMaterials(analysisModel, connectionModel);
			// Hinged beams are left out here and built as rigid plates below. Keys come straight
			// from the source collection, so ToDictionary keeps each beam's original key.
			var beams = connectionModel.Beams.Where(b => b.Value.BeamType != BeamType.Hinged).ToDictionary(b => b.Key, b => b.Value);
			AddBeamElements(analysisModel, beams, connectionModel, CancellationToken.None);

			var rigidBeams = connectionModel.Beams.Values.Where(b => b.BeamType == BeamType.Hinged);
			AddRigidBeamElements(analysisModel, rigidBeams, connectionModel);

			// Reference points come last because they look up existing line nodes in MapLineNodes
			// for each supported edge segment.
			InitializeData(analysisModel);

			// Drived reference points
			AddRefencePoints(analysisModel, connectionModel);
		}

		/// <summary>
		/// Adds beam elements in two passes, first for ConnectedBeam instances and then for
		/// BeamSegmentStub instances, each keyed by Id. Hinged beams are not filtered out here. Two
		/// beams of one type sharing an Id make ToDictionary throw.
		/// </summary>
		public void AddStiffMemberElements(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
			// for the moment of getting code
			AddMaterials(analysisModel, connectionModel);


			var connectedBeams = connectionModel.Beams.Values.OfType<ConnectedBeam>();
			AddBeamElements(analysisModel, connectedBeams.ToDictionary(g => g.Id, g => (IConnectedBeam) g), connectionModel, CancellationToken.None);

            var beamSegmentStubs = connectionModel.Beams.Values.OfType<BeamSegmentStub>();
            AddBeamElements(analysisModel, beamSegmentStubs.ToDictionary(g => g.Id, g => (IConnectedBeam)g), connectionModel, CancellationToken.None);
		}

		/// <summary>
		/// Adds materials, then plate elements, and then runs UpdateElements over the model.
		/// </summary>
		public void AddPlateElementsStructure(IAnalysisModel analysisModel, IConnectionModel connectionModel)
		{
			// for the moment of getting code
			AddMaterials(analysisModel, connectionModel);

			AddPlateElements(analysisModel, connectionModel, CancellationToken.None);

			UpdateElements(analysisModel);
		}

		/// <summary>
		/// Plate element sizes are computed before the bore-hole and shear-gap nets are added.
		/// </summary>
		public void AddBoreHolesShearGapNetsStructure(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
			// Calculation of plate FEM element edge dimensions for meshing
			AddPlateElementsSize(analysisModel, connectionModel); 
			AddBoreHolesShearGapNets(analysisModel, connectionModel);
		}


		public IConnectionModel ConnectionModel { set => this.connectionModel = value; }


		/// <summary>
		/// Only the full-fix support point set is cleared; the other collections filled by this
		/// class keep their contents.
		/// </summary>
		public void ClearSupportedPoints()
		{
			supportedPointsFullFix.Clear();
		}

		/// <summary>
		/// Collects the first plate of each hinged beam. Hinged beams without plates are skipped.
		/// </summary>
		public void AddRigidBoltPlates(IConnectionModel connectionModel)
		{
			foreach (var beam in connectionModel.Beams.Values.Where(b => b.BeamType == BeamType.Hinged))
			{
				var plate = beam.Plates.Values.FirstOrDefault();
				if (plate != null)
				{
					this.rigidBoltPlates.Add(plate);
				}
			}
		}


		private void AddRigidBeamElements(IAnalysisModel analysisModel, IEnumerable<IConnectedBeam> rigidBeams, IConnectionModel connectionModel)
		{
			foreach (IConnectedBeam beam in rigidBeams)
			{
				this.AddRigidBeamElement(beam, connectionModel, analysisModel);
			}
		}

		/// <summary>
		/// Does nothing unless the beam has exactly one plate whose outline yields at least four
		/// points. The plate becomes a single quad shell tied to a master node at the beam origin.
		/// </summary>
		public void AddRigidBeamElement(IConnectedBeam connectedBeam, IConnectionModel connectionModel, IAnalysisModel analysisModel)
		{
			if (connectedBeam.Plates.Count() == 1) //allow only rigid with one element at the moment
			{
				var plate = connectedBeam.Plates.Values.FirstOrDefault();
				if (plate != null)
				{
					IList<IPoint3D> points = GeomOperation.GetPolylinePoints(plate.Geometry.Outline);
					// When the outline yields more than four points, only the first four become
					// quad corners.
					if (points.Count >= 4)
					{
						//create plate FEM
						IFemElement2D elem2d = new FemElement2D() { IsQuad4 = true };
						elem2d.IdNode0 = this.AddNodeGenerated(points[0], analysisModel.Nodes, null);
						elem2d.IdNode1 = this.AddNodeGenerated(points[1], analysisModel.Nodes, null);
						elem2d.IdNode2 = this.AddNodeGenerated(points[2], analysisModel.Nodes, null);
						elem2d.IdNode3 = this.AddNodeGenerated(points[3], analysisModel.Nodes, null);
						analysisModel.FemElements2D.Add(elem2d);
						// The plate's UniqueId maps to this one element.
						analysisModel.MapStructuralElem2D.Add(plate.UniqueId, new List<IFemElement2D>() { elem2d });

						// create a pshell
						Pshell pshell = new Pshell() { Weld = false };
						pshell.ID = plate.UniqueId;
						pshell.Thickness = plate.Thickness;
						pshell.BendingMomentInertiaRatio = 1.0;
						pshell.TransverseInertiaRatio = 0.8333;
						// The model must be an AnalysisModelK2; otherwise the cast gives null and
						// the next line throws.
						var analysisModelK2 = (analysisModel as AnalysisModelK2);
						analysisModelK2.Pshells.Add(pshell);

						elem2d.IdPshell = pshell.ID;


						// add as an existing elem, set mcid
						int maxElemId = 0;
						// The new element is already in FemElements2D, so the maximum includes its
						// own current ID. For example, with existing IDs 1 to 5 and a new element
						// still at 0, it gets ID 6.
						if (analysisModel.FemElements2D.Count > 0)
						{
							maxElemId = analysisModel.FemElements2D.Max(it => it.ID);
						}
						elem2d.ID = ++maxElemId;

						//set mcid
						elem2d.Mcid = AddRegionLCS(plate.Geometry, analysisModel);



						//Material
						var mat = analysisModelK2.MaterialsIso.FirstOrDefault();
						if (mat != null)
						{
							pshell.IdMaterialBending = pshell.IdMaterialMembrane = mat.ID;
						}

						//RBE
						var origin = SetOriginPossition(connectedBeam, connectionModel);
						var masterNode = AddNodeGeneratedReturned(origin, analysisModel.Nodes);
						var rbe2 = CreateRigidRbe2PlateLink(masterNode, elem2d);
						analysisModelK2.Rbes.Add(rbe2);

						this.mapRigidPlateBeamWithRbe2.Add(connectedBeam.UniqueId, rbe2);


						// add point to mapRPAnal
						// here will be only one supported point of the beam
						var itemSup = new Dictionary<int, Node>() { { 0, masterNode } };
						// Index 0 holds the single master node. AddRigidBeamSupport later reads
						// this kind of map through FirstOrDefault.
						analysisModelK2.MapReferencePoints.Add(connectedBeam.Id, itemSup);
					}
				}
			}
		}

		/// <summary>
		/// A second node is created at the master node's coordinates and fully fixed with an SPC.
		/// The nearest support's rigid directions then become springs of stiffness 1e+10 between
		/// the master and that fixed node. A direction that is not rigid gets no spring, so the
		/// master stays free in it. With no master node, nothing is added.
		/// </summary>
		public void AddRigidBeamSupport(IDictionary<int, Node> masterNodes, IConnectedBeam cb, IList<IStructurePointSupportNode> supports, IAnalysisModel analysisModel)
		{
			var masterNode = masterNodes.Values.FirstOrDefault();
			if (masterNode != null)
			{
				// add support
				IPoint3D origCoordinates = new Point3D()
					{
						X = masterNode.X,
						Y = masterNode.Y,
						Z = masterNode.Z,
					};

				var supportMaster = this.AddNodeGeneratedReturned(origCoordinates, analysisModel.Nodes);
				HashSet<Node> supportPoints = new HashSet<Node>();
				supportPoints.Add(supportMaster);

				// add spc
				ConnectSpcFullFix(supportPoints, analysisModel, 1);


				// add support with springs
				IStructurePointSupportNode supp = FindSupportForRsm(supports, cb);
				if (supp != null)
				{
					IList<int> springs = new List<int>();
					ISupportGeneral gSupp = supp;
					if (supp.SupportTypeX == SupportTypeInDirrection.Rigid)
					{
						// The last argument numbers the degree of freedom: 1 to 3 for X, Y and Z,
						// and 4 to 6 for RX, RY and RZ.
						springs.Add(this.AddSpring(analysisModel, masterNode.Id, supportMaster.Id, 1e+10, 1));
					}

					if (gSupp.SupportTypeY == SupportTypeInDirrection.Rigid)
					{
						springs.Add(this.AddSpring(analysisModel, masterNode.Id, supportMaster.Id, 1e+10, 2));
					}

					if (gSupp.SupportTypeZ == SupportTypeInDirrection.Rigid)
					{
						springs.Add(this.AddSpring(analysisModel, masterNode.Id, supportMaster.Id, 1e+10, 3));
					}

					if (gSupp.SupportTypeRX == SupportTypeInDirrection.Rigid)
					{
						springs.Add(this.AddSpring(analysisModel, masterNode.Id, supportMaster.Id, 1e+10, 4));
					}

					if (gSupp.SupportTypeRY == SupportTypeInDirrection.Rigid)
					{
						springs.Add(this.AddSpring(analysisModel, masterNode.Id, supportMaster.Id, 1e+10, 5));
					}

					if (gSupp.SupportTypeRZ == SupportTypeInDirrection.Rigid)
					{
						springs.Add(this.AddSpring(analysisModel, masterNode.Id, supportMaster.Id, 1e+10, 6));
					}

					// The master node takes a coordinate system built from the support's matrix,
					// and the spring ids are recorded under the support's Id.
					var matr = supp.GetCoordinateSystemMatrix();
					masterNode.McID = this.AddNodeCoordSystem(analysisModel, matr);

					analysisModel.MapSupportSprings.Add(supp.Id, springs);
				}
			}
		}

		private static double CalculateIPoint3dDistance(IPoint3D point1, IPoint3D point2)
		{
			var deltaX = point1.X - point2.X;
			var deltaY = point1.Y - point2.Y;
			var deltaZ = point1.Z - point2.Z;
			return Math.Sqrt(deltaX * deltaX + deltaY * deltaY + deltaZ * deltaZ);
		}

        /// <summary>
        /// Linear scan for the support whose GeoPoint is closest to the beam's ConnectionPoint. The
        /// strict comparison keeps the first support on ties. An empty list returns null, so no
        /// springs are added.
        /// </summary>
        private IStructurePointSupportNode FindSupportForRsm(IList<IStructurePointSupportNode> supports, IConnectedBeam cb)
        {
            double minDist = double.MaxValue;
            IStructurePointSupportNode minDistSupp = null;
            foreach (IStructurePointSupportNode supp in supports)
            {
                double dist = CalculateIPoint3dDistance(cb.ConnectionPoint, supp.GeoPoint);
                if (dist < minDist)
                {
                    minDist = dist;
                    minDistSupp = supp;
                }
            }

            return minDistSupp;
        }


        /// <summary>
        /// ComponentNumbers "123456" couples all six degrees of freedom of the four corners to the
        /// master node.
        /// </summary>
        private Rbe2 CreateRigidRbe2PlateLink(Node masterNode, IFemElement2D quad)
		{
			Rbe2 rbe = new Rbe2()
			{
				ID = lastElemen1DId++,
				GridNode = masterNode.Id,
				ComponentNumbers = "123456",
				GridNodes = { quad.IdNode0, quad.IdNode1, quad.IdNode2, quad.IdNode3 }
			};

			return rbe;
		}

		private void AddRefencePoints(IAnalysisModel analysisModel, IConnectionModel connectionModel)
		{
			// primary reference point
			this.AddRefencePointsAnalysis(analysisModel, connectionModel);
		}

		/// <summary>
		/// Skips rods, hinged beams and beams without supported edges, plus beams already in
		/// MapReferencePoints. A map entry is still added before the ConnectedBeam and properties
		/// checks, so a beam that fails them keeps an empty entry.
		/// </summary>
		private void AddRefencePointsAnalysis(IAnalysisModel analysisModel, IConnectionModel connectionModel)
		{
			// for each beam create section for FEM analysis
			foreach (var beam in connectionModel.Beams)
			{
				if (!beam.Value.IsRod() && !beam.Value.BeamType.HasFlag(BeamType.Hinged) && beam.Value.SupportedEdges != null)
				{
					//ROD and RIGID - no reference points necessary
					var analysisModelK2 = (analysisModel as AnalysisModelK2);
					if (analysisModelK2.MapReferencePoints.ContainsKey(beam.Value.Id))
					{
						// For continuous beams it happends two times
						ideaLogger.LogTrace($"MapReferencePoints.ContainsKey(beam.Value.Id):{beam.Value.Name}");
						continue; // the second occurrence of continuous beams
					}

					//IBeamSection
					var cb = beam.Value as ConnectedBeam;
					var origPosition = SetOriginPossition(beam.Value, connectionModel);

					var itemSup = new Dictionary<int, Node>();
					analysisModelK2.MapReferencePoints.Add(beam.Value.Id, itemSup);

					if (cb == null)
						continue;

					//IBeamProperties
					var bp = cb.GetBeamProperties();
					if (bp == null)
						continue;

					// Each supported end gets its own node at the same origin position. Only the
					// first node per beam goes into MapBeamReferenceNode; later ones are only
					// logged.
					IList<int> numEnds = this.GetNumEnds(beam.Value.SupportedEdges);
					foreach (int numEnd in numEnds)
					{
						var supPoint = AddAnalysisNode(origPosition, analysisModel);
						itemSup.Add(numEnd, supPoint);

						if (!analysisModel.MapBeamReferenceNode.ContainsKey(beam.Value.Id))
							analysisModel.MapBeamReferenceNode.Add(beam.Value.Id, supPoint);
						else
							ideaLogger.LogTrace($"MapBeamReferenceNode.ContainsKey(beam.Value.Id):{beam.Value.Name}");

						// New RBE - one master per edge
						Rbe2 rbe = new Rbe2();
						// The id is consumed even if the RBE is never added, so the counter can
						// skip values. For example, an unused id 10 means the next RBE gets 11.
						rbe.ID = lastElemen1DId++;
						rbe.GridNode = supPoint.Id;
						rbe.ComponentNumbers = "123456";

						foreach (var edge in beam.Value.SupportedEdges)
						{
							// Only edges whose Position converts to the current end number feed
							// this end's RBE.
							int exEnd = Convert.ToInt32(edge.Position);
							if (numEnd != exEnd)
								continue;

							// constrain point(s) with bending moments over supported line(s)
							var isMaxCap = this.IsMaxCapacity(analysisModel);
							var hasTwoEdgePositions = HasTwoEdgePositions(numEnds);
							var isEndEdgePosition = this.IsEndEdgePosition(numEnd);
							this.SetConstrainPoints(beam.Value, supPoint, analysisModel, isMaxCap, hasTwoEdgePositions, isEndEdgePosition);

							// get supported segments for this suport
							// the point with distributed load is used for supported edge 
							var supLine = edge.Segment;

							// link FEM points with rigid master point beamAnalysisPoint

							IList<IPoint3D> points2Add = null;
							// A segment with no entry in MapLineNodes contributes no nodes.
							if (analysisModel.MapLineNodes.TryGetValue(supLine, out points2Add))
							{
								// SuppLine1D
								foreach (var pnt in points2Add)
								{
									var pointId = pnt.Id;
									// Nodes shared by adjacent segments are added to the RBE only
									// once.
									if (rbe.GridNodes.Contains(pointId))
									{
										continue;
									}

									rbe.GridNodes.Add(pointId);

									drivedPoints.Add(pointId);
									drivedPointsRbe2.Add(pointId);
								}
							}
						}

						//one master node may have multiple RBE2s
						if (rbe.GridNodes.Any())
							analysisModelK2.Rbes.Add(rbe);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds a reference link along the beam axis. The master RBE keeps only components 1, 4
		/// and 5. The master is tied rigidly to node P2 and the original slave nodes are averaged
		/// by an RBE3 at node P3, with a bush element joining P2 and P3.
		/// </summary>
		private void DisconnectLink(IAnalysisModel analysisModel, Rbe2 rbe, IConnectedBeam beam)
		{
			var analisysModelPoints = analysisModel.Nodes.ToDictionary(b => ((Node)b).Id, b => b);

			maxNodeId = this.GetMaxNodeId(analysisModel.Nodes);
			maxNodeId++;
			rbe.ComponentNumbers = "145"; // edit master RBE - only translation of 3 nodes

			int beamCoordSystemId = this.AddNodeCoordSystem(analysisModel, beam.LCS);

			// The RBE must have at least one grid node present in the model nodes; otherwise the
			// dictionary lookup throws.
			IPoint3D lcs = analisysModelPoints[rbe.GridNodes.FirstOrDefault()];
			IPoint3D orig = beam.LCS.TransformToLCS(lcs);
			// Zeroing Y and Z projects the first slave node onto the beam's local x axis.
			orig.Y = orig.Z = 0;
			Point3D P11 = new Point3D(orig);

			// For example, x = 2.0 becomes 1.998. A value within 0.0001 of zero is shifted by 0.01
			// instead.
			orig.X = orig.X * 0.999;	// Move P2 node to prevent the error of having 2 the same elements
			if (CI.Extension.IsEqual(orig.X, 0.0, 0.0001))
			{
				orig.X = orig.X + 0.01;  // Move P2 node to prevent the error of having 2 the same elements
			}

			var p2 = beam.LCS.TransformToGCS(orig);
			Node P2 = this.AddAnalysisNode(p2, analysisModel);
			P2.McID = beamCoordSystemId;

			var p3 = beam.LCS.TransformToGCS(P11);
			Node P3 = this.AddAnalysisNode(p3, analysisModel);
			P3.McID = beamCoordSystemId;

			// rotational dof rigid on P1, translational single-swing on all nodes
			AddRbe2(
				rbe.GridNode,
				P2.Id,
				"123456", analysisModel);

			Rbe3 rbe3 = new Rbe3();
			rbe3.ID = this.lastElemen1DId++;
			rbe3.GridNode = P3.Id;
			rbe3.ComponentNumbers = "123456"; // the same dof as for master node
			rbe3.ShearContact = true; // allow shear coupling

			// Every slave node gets weight 1.0 and takes the beam's coordinate system.
			foreach (int item in rbe.GridNodes)
			{
				rbe3.AddWeight(item, 1.0);
				(analisysModelPoints[item] as Node).McID = beamCoordSystemId;
			}

			analysisModel.Rbes3.Add(rbe3);

			IPBush pbush = this.AddBushProperty(beam, analysisModel);
			AddBoltFemElementBush(0.5, P2, P3, beam.LCS as Matrix44, pbush.ID, analysisModel); // bar between masterNode and slaveNode
		}
	}
}
