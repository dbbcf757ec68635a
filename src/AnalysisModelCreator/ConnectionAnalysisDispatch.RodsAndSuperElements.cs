/*
 * Builds the finite-element parts of the analysis model that stand for rod members and for beams
 * that end on plates. For each non-diagonal rod beam, AddRodElements does the following: it
 * creates end nodes, splits the rod into beam elements that are finer near its start, and attaches
 * a property. It then ties the end node to a reference node that carries the beam coordinate
 * system through an Rbe2. For each other beam with supported edges, AddSupperElements adds a
 * reference node and at most one CBcond per edge position, built from mesh edges along each
 * supported edge and linked to weld end nodes. Rods, Rbe2s and CBconds all take ids from the
 * shared counter lastElemen1DId, and CreateRods appends to eigbIgnoreList, which AddRodElements
 * copies into the model. The three Set…Length methods later overwrite the Multiply factor of
 * CBconds already in the model.
 */
namespace AnalysisModelCreator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using AnalysisModel;
    using AnalysisModelCreatorConnection;
    using WelmeVan;
    using CI;
    using CI.DataModel;
    using CI.Geometry3D;
    using CI.StructModel;
    using CI.StructModel.Libraries.CrossSection;
    using CI.StructModel.Libraries.Material;
    using CI.StructModel.Structure;

    using SyneLin.ConnectionCalculator;
    using SyneLin.Connections;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Model;
    using PrideZa.Diagnostics;


    /// <summary>
    /// Class for the creation of the analysis model out of connection model.
    /// </summary>
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Adds rod elements to the mode.
        /// </summary>
        /// <param name="analysisModel"> The analysis model. </param>
        /// <param name="connectionModel"> The connection model. </param>
        public void AddRodElements(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            // Materials are registered in the model before any rod is built; the model is used as
            // an AnalysisModelK2 for the material container, MapMaterials, Rbes and the reference
            // point map.
            var mappedMaterials = this.GetMappedMaterials(connectionModel);

            this.AddMaterialsContainer(analysisModel as AnalysisModelK2, mappedMaterials.Keys);

            // Create rods.
            foreach (var itemBeam in connectionModel.Beams)
            {
                // Only rods that are not diagonals are meshed here; non-rod beams are handled by
                // AddSupperElements instead.
                if (itemBeam.Value.IsRod() && itemBeam.Value.BeamType != BeamType.Diagonal)
                {
                    var refLine = itemBeam.Value.ReferenceLine;

                    // The rod runs from the start of the first reference line segment to the end
                    // of the last one, so a multi-segment line becomes one straight chord.
                    Node startNode = this.AddAnalysisNode(refLine.Segments.First().StartPoint, analysisModel);
                    Node endNode = this.AddAnalysisNode(refLine.Segments.Last().EndPoint, analysisModel);

                    // GetLengthConnectedZone always assigns both out values, so the rod is meshed
                    // with 0.02 and 0.01 unless a longer weld on this beam sets other values.
                    double lengthConnectedZone = 0.1, sizeElement = 0.03;
                    this.GetLengthConnectedZone(connectionModel, itemBeam.Value, out lengthConnectedZone, out sizeElement);

                    var rodProperty = this.CreateRodsProperty(analysisModel, itemBeam.Value.CrossSection, (analysisModel as AnalysisModelK2).MapMaterials);
                    int rodID = AddPhysicalTypes1D(rodProperty, analysisModel);

                    // CreateRods advances lastElemen1DId once per element and puts the last
                    // element of this rod into eigbIgnoreList.
                    var rods = this.CreateRods(analysisModel, startNode, endNode, lengthConnectedZone, sizeElement, rodID);
                    analysisModel.FemElements1D.AddRange(rods);

                    // Map connection rod id and analysis specific id.
                    analysisModel.MapStructuralElem1D.Add(AnalysisModelOperation.StructRodId(itemBeam.Value.Id), rods);

                    // Create node with beam coordinate system.
                    var localCoordinatePoint = this.SetOriginPossition(itemBeam.Value, connectionModel);
                    // The reference node sits at the point from SetOriginPossition and gets a
                    // coordinate system made from the beam LCS.
                    var nodeWithCoordinateSystem = this.AddAnalysisNode(localCoordinatePoint, analysisModel);
                    nodeWithCoordinateSystem.McID = AddNodeCoordSystem(analysisModel, itemBeam.Value.LCS);

                    // Create Rbe2.
                    Rbe2 rbe2Item = new Rbe2();
                    // The Rbe2 takes its id from the same counter as the rod elements, so the two
                    // kinds of elements share one id sequence.
                    rbe2Item.ID = lastElemen1DId++;
                    rbe2Item.GridNode = nodeWithCoordinateSystem.Id;
                    // In the Nastran convention, "123456" means that all three translations and
                    // all three rotations of the dependent end node follow the reference node.
                    rbe2Item.ComponentNumbers = "123456";
                    rbe2Item.GridNodes.Add(endNode.Id);

                    (analysisModel as AnalysisModelK2).Rbes.Add(rbe2Item);

                    // Map reference point and nodes.
                    IDictionary<int, Node> mapNodes = new Dictionary<int, Node>();
                    // Each rod beam has a single reference node, stored under key 1;
                    // AddSupperElements instead keys its nodes by edge position.
                    mapNodes.Add(1, nodeWithCoordinateSystem);
                    (analysisModel as AnalysisModelK2).MapReferencePoints.Add(
                        itemBeam.Value.Id, mapNodes);

                    // The end node gets the beam LCS too, so it and the reference node it is tied
                    // to use the same axes.
                    endNode.McID = AddNodeCoordSystem(analysisModel, itemBeam.Value.LCS);

                    // Only the reference node of this rod is passed, as a one-element set.
                    this.ConnectSpcFreeX(mapNodes.Values.ToHashSet(), analysisModel);

                    // MapedNodes is emptied after each rod and once more after the loop, so it is
                    // empty when the method returns, even when no beam is a rod.
                    analysisModel.MapedNodes.Clear();
                }
            }

            analysisModel.MapedNodes.Clear();

            // eigbIgnoreList is a field filled by every CreateRods call on this instance, so the
            // model list receives the ids of all last rod elements collected so far.
            if (this.eigbIgnoreList.Any())
            {
                analysisModel.EigbIgnoreList = this.CreateElemList(analysisModel);
                foreach (IFemElement1D femElement in this.eigbIgnoreList)
                {
                    analysisModel.EigbIgnoreList.Items.Add(femElement.ID);
                }
            }
        }

        /// <summary>
        /// Gets length of zone which end to edge plate.
        /// </summary>
        /// <param name="connectionModel"> Connection model. </param>
        /// <param name="connectedBeam"> Connected beam. </param>
        /// <param name="lengthConnectedZone"> Distance characterised distance form rod negod to Edge plate.</param>
        /// <param name="sizeElement"> FE element size, delelvoper tool for remeshing or modifiing FE mesh. </param>
        private void GetLengthConnectedZone(IConnectionModel connectionModel, IConnectedBeam connectedBeam, out double lengthConnectedZone, out double sizeElement)
        {
            // Default values.
            lengthConnectedZone = 0.02;
            // Among welds that join this beam to an edge plate, the longest adapted weld line
            // wins. For example, with weld lengths 0.015, 0.04 and 0.03, the first is not above
            // the 0.02 default, 0.04 replaces it, and 0.03 does not. The element size then comes
            // from the plate of the 0.04 weld.
            sizeElement = 0.01;

            foreach (var itemWeld in connectionModel.Welds)
            {
                IConnectedBeam connectedBeamProp = null;
                IPlate edgePlateProp = null;

                // GetRODparts fills the beam and the edge plate of the weld; welds that belong to
                // other beams are skipped.
                if (AnalysisModelCreatorOperations.GetRODparts(
                    itemWeld.Value,
                    ref connectedBeamProp,
                    ref edgePlateProp)
                    && connectedBeamProp == connectedBeam)
                {
                    var weldAdaptedLine = itemWeld.Value.AdaptedGeometry.Line1;
                    var length = GeomOperation.GetLength(weldAdaptedLine);
                    if (lengthConnectedZone < length)
                    {
                        lengthConnectedZone = length;
                        // The size is only read again when a longer weld is found, so it always
                        // belongs to the plate of the weld that set the length.
                        this.platesElemSize.TryGetValue(edgePlateProp.UniqueId, out sizeElement);
                    }
                }
            }
        }

        /// <summary>
        /// Creates Rods.
        /// </summary>
        /// <param name="analysisModel"> The analysis model. </param>
        /// <param name="begNode"> The begin node. </param>
        /// <param name="endNode"> The end node. </param>
        /// <param name="lengthConnectedZone"> Length of the region connecting two bolts together. </param>
        /// <param name="sizeElementConnectedZone"> Finite element size in connecting region. </param>
        /// <param name="rodPropID"> Rod property id. </param>
        /// <returns> List of rod elements. </returns>
        public IList<IFemElement1D> CreateRods(
            IAnalysisModel analysisModel,
            Node begNode,
            Node endNode,
            double lengthConnectedZone,
            double sizeElementConnectedZone,
            int rodPropID)
        {
            IList<IFemElement1D> rods = new List<IFemElement1D>();

            var distance = GeomOperation.Distance(begNode, endNode);

            // The zone is extended by one element size, so the loop places one extra node beyond
            // the weld length.
            lengthConnectedZone = lengthConnectedZone + sizeElementConnectedZone;

            // Points are built on the local x axis of a system that runs from begNode toward
            // endNode, so each i is a distance measured from begNode along the rod.
            var matrix = GeomOperation.GetLCSMatrix(begNode, endNode);
            IList<Node> nodes = new List<Node>();
            nodes.Add(begNode);

            // Example with exact arithmetic: zone 0.04 and size 0.01 give a limit of 0.05. That
            // places inner nodes at 0.01 through 0.05, for seven nodes with begNode and endNode,
            // and so six elements. The last element spans the rest of the rod up to endNode.
            for (double i = sizeElementConnectedZone; i <= lengthConnectedZone; i += sizeElementConnectedZone)
            {
                var point = new Point3D(i, 0, 0);
                var transfPoint = matrix.TransformToGCS(point);
                var node = AddAnalysisNode(transfPoint, analysisModel);
                nodes.Add(node);
            }

            nodes.Add(endNode);

            // Elements join consecutive nodes in order, so n nodes give n − 1 elements.
            for (int i = 0; i < nodes.Count - 1; i++)
            {
                IFemElement1D rod = new FemElement1D(FemElement1DType.Beam);
                rod.IdBeginNode = nodes[i].Id;
                rod.IdEndNode = nodes[i + 1].Id;
                rod.Length = GeomOperation.Distance(nodes[i], nodes[i + 1]);
                rod.IdPhysicalType1D = rodPropID;

                rod.ID = lastElemen1DId;
                lastElemen1DId++;

                // The element orientation vector is the Y axis of the rod system, and the
                // principal direction is set to the same vector.
                rod.DirectionX = matrix.AxisY.DirectionX;
                rod.DirectionY = matrix.AxisY.DirectionY;
                rod.DirectionZ = matrix.AxisY.DirectionZ;
                rod.DirectionXPrinciple = rod.DirectionX;
                rod.DirectionYPrinciple = rod.DirectionY;
                rod.DirectionZPrinciple = rod.DirectionZ;

                rods.Add(rod);
            }

            if (rods.Any())
            {
                // Only the last element, the one that reaches endNode, is recorded.
                eigbIgnoreList.Add(rods.LastOrDefault());
            }

            return rods;
        }

        /// <summary>
        /// Gets or sets the property of the rod.
        /// </summary>
        /// <param name="analysisModel"> The analysis model. </param>
        private PhysicalType1DGeneral CreateRodsProperty(IAnalysisModel analysisModel, ICrossSection css, IDictionary<IMaterial, int> mapMaterials)
        {
            var rodProperty = new PhysicalType1D();

            // Section properties.
            var cssChar = css.CssCharact;
            // Torsion constant It goes to Ixx, and the section's Ix and Iy go to Iyy and Izz.
            rodProperty.AreaCrosssection = cssChar.A;
            rodProperty.Ixx = cssChar.It;
            rodProperty.Iyy = cssChar.Ix;
            rodProperty.Izz = cssChar.Iy;
            // The shear factors are shear areas divided by the full area; for example, Av1 = 0.8
            // and A = 1.0 give ShearFactorY = 0.8.
            rodProperty.ShearFactorY = cssChar.Av1 / cssChar.A;
            rodProperty.ShearFactorZ = cssChar.Av2 / cssChar.A;

            // Material.
            var component = css.Components.Items[0];
            
            // When the material is not in the map, TryGetValue leaves materialId at 0.
            mapMaterials.TryGetValue(component.Material, out int materialId);
            rodProperty.IdMaterial = materialId;

            this.AddPhysicalTypes1D(rodProperty, analysisModel);

            return rodProperty;
        }

        /// <summary>
        /// Sets multiply factor of cond elements to the mesh setup value, or 4 if it is not set.
        /// </summary>
        /// <param name="analysisModel"> The analysis model. </param>
        public static void SetFullCondLength(IAnalysisModel analysisModel)
        {
            foreach (var cond in (analysisModel as AnalysisModelK2).CBconds)
            {
                // A positive mesh setup Multiply is used as it stands, for example 3.0 stays 3.0,
                // while 0 or a negative value gives 4.0. Only CBconds already added to the model
                // are changed.
                cond.Multiply = analysisModel.MeshSetupData.Multiply > 0.0 ? analysisModel.MeshSetupData.Multiply : 4.0;
            }
        }

        /// <summary>
        /// Sets multiply factor of cond elements to .5.
        /// </summary>
        /// <param name="analysisModel"> The analysis model. </param>
        public static void SetReductedLength(IAnalysisModel analysisModel)
        {
            foreach (var cond in (analysisModel as AnalysisModelK2).CBconds)
            {
                // Overwrites every existing CBcond factor, including any value set by
                // SetFullCondLength.
                cond.Multiply = 0.5;
            }
        }

        /// <summary>
        /// Sets multiply factor to a sufficient value for stiffness analysis.
        /// </summary>
        public static void SetReductedLengthStiff(IAnalysisModel analysisModel)
        {
            foreach (var cond in (analysisModel as AnalysisModelK2).CBconds)
            {
                // Same as SetReductedLength but with a factor of 2.
                cond.Multiply = 2;
            }
        }

        /// <summary>
        /// Adds supper elements to the mode.
        /// </summary>
        /// <param name="analysisModel"> The analysis model. </param>
        public void AddSupperElements(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            var anaModel = analysisModel as AnalysisModelK2;

            // Create super elements.
            foreach (var itemBeam in connectionModel.Beams)
            {
                // Rod beams are meshed by AddRodElements, and beams without supported edges have
                // nothing to attach a CBcond to.
                if (itemBeam.Value.IsRod() || itemBeam.Value.SupportedEdges == null)
                {
                    continue;
                }

                // Create reference node.
                IPoint3D ptRef = this.SetOriginPossition(itemBeam.Value, connectionModel);

                IDictionary<int, Node> refNodes = new Dictionary<int, Node>();
                // The empty refNodes dictionary is registered before the type and property checks
                // below, so a beam skipped later still has an entry. An entry that already exists
                // is kept as it is.
                if (!anaModel.MapReferencePoints.ContainsKey(itemBeam.Value.Id))
                {
                    anaModel.MapReferencePoints.Add(itemBeam.Value.Id, refNodes);
                }

                // Only the concrete ConnectedBeam type provides the beam properties needed to go
                // on.
                if (!(itemBeam.Value is SyneLin.Connections.Model.ConnectedBeam beam))
                {
                    continue;
                }

                var beamProperties = beam.GetBeamProperties();
                if (beamProperties == null)
                {
                    continue;
                }

                var endPos = beamProperties.SupportCode;
                var endBehavior = beamProperties.SegmentEndBehavior;
                var isSuperposition = itemBeam.Value.IsContinuous();

                // One reference node and one CBcond are prepared for each edge position returned
                // here.
                var numEnds = GetNumEnds(itemBeam.Value.SupportedEdges);

                foreach (var iNum in numEnds)
                {
                    // Possesion on ref line.
                    Node refNode = this.AddAnalysisNode(ptRef, analysisModel);
                    // Every position gets its own node at the same point ptRef, but
                    // MapBeamReferenceNode keeps only the first one for the beam.
                    refNodes.Add(iNum, refNode);
                    if (!analysisModel.MapBeamReferenceNode.ContainsKey(itemBeam.Value.Id))
                    {
                        analysisModel.MapBeamReferenceNode.Add(itemBeam.Value.Id, refNode);
                    }

                    IMatrix44 seCoordSystem = this.CreateSeSystem(itemBeam.Value, iNum);

                    // Create cond elements.
                    CBcond cond = new CBcond();
                    cond.ID = lastElemen1DId;
                    lastElemen1DId++;
                    // The unit length is the larger side of the section bounds; for example, width
                    // 0.2 and height 0.3 give 0.3.
                    cond.UnitLength = Math.Max(itemBeam.Value.CrossSection.Bounds.Width, itemBeam.Value.CrossSection.Bounds.Height);
                    // Multiply starts at 1; SetFullCondLength, SetReductedLength or
                    // SetReductedLengthStiff can overwrite it later.
                    cond.Multiply = 1;
                    cond.ND = 10;
                    cond.GC = refNode.Id;
                    cond.CID = AddNodeCoordSystem(analysisModel, seCoordSystem);
                    cond.Edges = new List<Edge>();
                    IDictionary<int, Tuple<IPoint3D, IPoint3D>> mapEdges = new Dictionary<int, Tuple<IPoint3D, IPoint3D>>();
                    // All plates of the supported edges are collected so that AddCondEdges can
                    // find welds from the current plate to any of them.
                    var edgePlates = itemBeam.Value.SupportedEdges.Select(b => b.Plate).ToList();

                    foreach (var edge in itemBeam.Value.SupportedEdges)
                    {
                        // A null plate stops the scan of the remaining edges for this position,
                        // not just the current one.
                        if (edge.Plate == null)
                        {
                            ideaLogger.LogWarning("SupportedEdge.Plate property is null" );
                            break;
                        }

                        // Edges are matched to the current position through their Position value
                        // converted to int.
                        int edgePoss = Convert.ToInt32(edge.Position);
                        if (iNum == edgePoss)
                        {
                            // Constraint points are set once per matching edge. Max capacity means
                            // AnalysisCheck equals 2, and position 1 counts as the end edge.
                            this.SetConstrainPoints(itemBeam.Value, refNode, analysisModel, this.IsMaxCapacity(analysisModel), this.HasTwoEdgePositions(numEnds), this.IsEndEdgePosition(iNum));

                            this.AddCondEdges(cond, itemBeam.Value, edge, mapEdges, edgePlates, analysisModel, connectionModel);
                        }
                    }

                    // A CBcond with no edges is dropped, but its id has already been taken from
                    // the counter.
                    if (cond.Edges.Count > 0)
                    {
                        this.UpdateEdges(cond.Edges, mapEdges);

                        (analysisModel as AnalysisModelK2)?.CBconds.Add(cond);
                    }
                }
            }
        }

        /// <summary>
        /// The following three helpers name simple tests used as flags for SetConstrainPoints.
        /// </summary>
        private bool IsMaxCapacity(IAnalysisModel analysisModel)
        {
            return analysisModel.MeshSetupData.AnalysisCheck == 2;
        }

        private bool HasTwoEdgePositions(IList<int> edgePosstions)
        {
            return edgePosstions.Count == 2;
        }

        private bool IsEndEdgePosition(int edgePoss)
        {
            return edgePoss == 1;
        }

        /// <summary>
        /// Adds cond edges to the cond elements.
        /// </summary>
        /// <param name="cbcond"> Cond element. </param>
        /// <param name="beam"> The connection beam. </param>
        /// <param name="suppEdge"> The supported edge. </param>
        /// <param name="mapEdges"> Map edges. </param>
        /// <param name="edgePlates"> Edge plates. </param>
        /// <param name="analysisModel"> The analysis model. </param>
        /// <param name="connectionModel"> The connection model. </param>
        private void AddCondEdges(CBcond cbcond, IConnectedBeam beam, SupportedEdge suppEdge, IDictionary<int, Tuple<IPoint3D, IPoint3D>> mapEdges, IList<IPlate> edgePlates, IAnalysisModel analysisModel,  IConnectionModel connectionModel)
        {
            ISegment3D suppEdgeSegment = suppEdge.Segment;

            // Edges are only built for supported segments whose mesh nodes were recorded in
            // MapLineNodes; otherwise the CBcond gets nothing from this edge.
            if (analysisModel.MapLineNodes.TryGetValue(suppEdgeSegment, out IList<IPoint3D> nodes))
            {
                List<int> pointIDs = nodes.Select(p => p.Id).ToList();

                this.GetPlateShell(analysisModel, suppEdge.Plate.UniqueId, out IPshell pShell);

                // Consecutive mesh nodes become edges: four nodes give three edges, each carrying
                // the shell property id of the supported plate.
                for (int i = 0; i < pointIDs.Count() - 1; i++)
                {
                    Edge edge = new Edge();
                    edge.GE1 = pointIDs[i];
                    edge.GE2 = pointIDs[i + 1];
                    edge.PD = pShell.ID;
                    cbcond.Edges.Add(edge);
                }

                // Weld links come from three sources: internal welds marked UseMPC, fillet welds
                // between two plates of the beam, and UseMPC welds from this plate to any edge
                // plate. For each edge node, the first link found is kept.
                foreach (var itemWeld in beam.InternalWelds)
                {
                    if (itemWeld.Value.UseMPC)
                    {
                        var connectedPts = GetconnectedPoints(itemWeld.Value, nodes, suppEdge.Plate, analysisModel, true);
                        if (connectedPts != null && !mapEdges.ContainsKey(connectedPts.Item3))
                        {
                            mapEdges.Add(connectedPts.Item3, new Tuple<IPoint3D, IPoint3D>(connectedPts.Item1, connectedPts.Item2));
                        }
                    }
                }

                // These fillet welds are linked whether or not UseMPC is set, and they are treated
                // as inner welds, like the welds above.
                foreach (var weld in this.FilledInternalWelds(beam, connectionModel.Welds))
                {
                    var connectedPts = GetconnectedPoints(weld, nodes, suppEdge.Plate, analysisModel, true);
                    if (connectedPts != null && !mapEdges.ContainsKey(connectedPts.Item3))
                    {
                        mapEdges.Add(connectedPts.Item3, new Tuple<IPoint3D, IPoint3D>(connectedPts.Item1, connectedPts.Item2));
                    }
                }

                // These welds are not treated as inner welds, so GetconnectedPoints always uses
                // their Line2 geometry.
                foreach (var weld in this.WeldsWidener(suppEdge.Plate, edgePlates, connectionModel))
                {
                    if (weld.UseMPC)
                    {
                        var connectedPts = GetconnectedPoints(weld, nodes, suppEdge.Plate, analysisModel);
                        if (connectedPts != null && !mapEdges.ContainsKey(connectedPts.Item3))
                        {
                            mapEdges.Add(connectedPts.Item3, new Tuple<IPoint3D, IPoint3D>(connectedPts.Item1, connectedPts.Item2));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets all internal welds of the beam.
        /// </summary>
        /// <param name="beam"> Given beam.</param>
        /// <param name="welds"> All welds of the connection.</param>
        /// <returns> Welds of the beam. </returns>
        private IList<IWeld> FilledInternalWelds(IConnectedBeam beam, IDictionary<int, IWeld> welds)
        {
            IList<IWeld> internalWelds = new List<IWeld>();

            foreach (var itemWeld in welds)
            {
                var firstConnectedPart = itemWeld.Value.ConnectedParts[0] as IPlate;
                var secondConnectedPart = itemWeld.Value.ConnectedParts[1] as IPlate;
                // A weld counts only when it is a fillet weld and both of its first two connected
                // parts are plates of this beam.
                if (itemWeld.Value.IsWeldTypeOneOfFilletWelds() && beam.Plates.Values.Contains(firstConnectedPart) && beam.Plates.Values.Contains(secondConnectedPart))
                {
                    internalWelds.Add(itemWeld.Value);
                }
            }

            return internalWelds;
        }

        /// <summary>
        /// Gets all wideners are welded to edge plate.
        /// </summary>
        /// <param name="widener">The givien widener.</param>
        /// <param name="edgePlates"> Edge plates. </param>
        /// <param name="connectionModel"> Connection model. </param>
        /// <returns> The list of welds. </returns>
        private IList<IWeld> WeldsWidener(IPlate widener, IList<IPlate> edgePlates, IConnectionModel connectionModel)
        {
            IList<IWeld> welds = new List<IWeld>();

            foreach (var itemWeld in connectionModel.Welds)
            {
                var firstConnectedPart = itemWeld.Value.ConnectedParts[0] as IPlate;
                var secondConnectedPart = itemWeld.Value.ConnectedParts[1] as IPlate;
                if (firstConnectedPart != null && secondConnectedPart != null)
                {
                    // Order matters: the widener must be the first connected part and the edge
                    // plate the second. A weld is added once for each time its plate appears in
                    // edgePlates, and repeats are dropped later by the ContainsKey checks in
                    // AddCondEdges.
                    if (firstConnectedPart == widener)
                    {
                        foreach (var edgePlate in edgePlates)
                        {
                            if (edgePlate == secondConnectedPart)
                            {
                                welds.Add(itemWeld.Value);
                            }
                        }
                    }
                }
            }

            return welds;
        }

        /// <summary>
        /// Maps the UniqueId of every plate of each tube beam to the width of that beam's section
        /// bounds.
        /// </summary>
        private IDictionary<int, double> GetTubeFlags(IDictionary<int, IConnectedBeam> beams)
        {
            IDictionary<int, double> tubeBeams = new Dictionary<int, double>();
            foreach (var beam in beams)
            {
                if (beam.Value.IsTube())
                {
                    foreach (var plate in beam.Value.Plates)
                    {
                        tubeBeams.Add(plate.Value.UniqueId, beam.Value.CrossSection.Bounds.Width);
                    }
                }
            }

            return tubeBeams;
        }

        /// <summary>
        /// Creates the cond element local coordinate system.
        /// </summary>
        /// <param name="beam"> The connection beam.</param>
        /// <param name="edgePoss"> The edge possition.</param>
        /// <returns> Matrix44 coordinate system.</returns>
        private IMatrix44 CreateSeSystem(IConnectedBeam beam, int edgePoss)
        {
            // The system starts as a copy of the beam LCS. A half-turn about Z reverses its X and
            // Y axes for position 0 of a beam at the middle of its reference line, or for any
            // position of a beam at its end (position 1).
            Matrix44 seCsLocal = new Matrix44(beam.LCS);

            if (beam.PositionOnRefLine.IsEqual(0.5, 0.001))
            {
                if (edgePoss == 0)
                {
                    seCsLocal.Rotate(Math.PI, beam.LCS.AxisZ);
                }
            }
            else if (beam.PositionOnRefLine.IsEqual(1, 1e-10))
            {
                seCsLocal.Rotate(Math.PI, beam.LCS.AxisZ);
            }

            return seCsLocal;
        }

        /// <summary>
        /// Updates edges.
        /// </summary>
        /// <param name="edges"> Edges to update.</param>
        /// <param name="mapEdges"> Map connected points with id.</param>
        private void UpdateEdges(IList<Edge> edges, IDictionary<int, Tuple<IPoint3D, IPoint3D>> mapEdges)
        {
            foreach (var edge in edges)
            {
                // An edge node found in mapEdges gets, as RC1 or RC2, the 1-based index of the
                // edge joining the linked segment nodes, and it is recorded in drivedPointsRbe3.
                if (mapEdges.TryGetValue(edge.GE1, out Tuple<IPoint3D, IPoint3D> pt1))
                {
                    edge.RC1 = this.EdgeInx(edges, pt1.Item1, pt1.Item2);

                    this.drivedPointsRbe3.Add(edge.GE1);
                }

                if (mapEdges.TryGetValue(edge.GE2, out Tuple<IPoint3D, IPoint3D> pt2))
                {
                    edge.RC2 = this.EdgeInx(edges, pt2.Item1, pt2.Item2);

                    this.drivedPointsRbe3.Add(edge.GE2);
                }
            }
        }

        /// <summary>
        /// Returns the 1-based position of the edge whose nodes match the given pair in that order,
        /// or 0 when none matches; both points must be Node instances.
        /// </summary>
        private int EdgeInx(IList<Edge> edges, IPoint3D startNode, IPoint3D endNode)
        {
            for (int i = 0; i < edges.Count; i++)
            {
                if ((startNode as Node).Id == edges[i].GE1 && (endNode as Node).Id == edges[i].GE2)
                {
                    return i + 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the segment nodes that bracket the weld end nearest the edge line, together with
        /// the id of the matching node on the other plate, or null when any step fails.
        /// </summary>
        private Tuple<IPoint3D, IPoint3D, int> GetconnectedPoints(IWeld weld, IList<IPoint3D> segPoints, IPlate edge, IAnalysisModel analysisModel, bool innerWelds = false)
        {
            if (weld != null && weld.ConnectedParts?.Length < 2)
            {
                ideaLogger.LogDebug("Weld objet is not valid");
                return null;
            }

            if (segPoints != null && segPoints.Count <= 1)
            {
                ideaLogger.LogDebug("Analysis model mesh nodes are not valid");
                return null;
            }

            var plateA = weld.ConnectedParts[0] as IPlate;
            var plateB = weld.ConnectedParts[1] as IPlate;
            if (plateA == null || plateB == null)
            {
                ideaLogger.LogDebug("Weld connected parts are not valid plates");
                return null;
            }

            // Only welds whose first connected part is the supported plate give a link.
            if (plateA == edge)
            {
                IPolyLine3D weldLine = weld?.Geometry?.Line2;
                // Inner welds use the related plate edge as their line when it exists; other welds
                // use Line2.
                if (weld?.Geometry?.RelatedPltEdge != null && innerWelds)
                {
                    weldLine = new PolyLine3D();
                    weldLine.Add(weld.Geometry.RelatedPltEdge);
                }

                if (weldLine == null)
                {
                    ideaLogger.LogDebug("Weld geometry is not valid");
                    return null;
                }

                var plateLcs = plateA.LCS;
                var lcsMatrix = new Matrix44(plateLcs) { Origin = segPoints[0] };

                // Transform point from local to global coordinate system.
                IPoint3D pt3 = lcsMatrix.TransformToGCS(new Point3D(0, 0, 1));

                // The local system starts at the first segment node and is built from the next
                // segment node and a point one unit along the plate's local z axis. Y values then
                // measure distance from the edge line.
                IMatrix44 localPlateSystem = GeomOperation.GetLCSMatrix(segPoints[0], segPoints[1], pt3, Plane.XY);

                var pt0 = localPlateSystem.TransformToLCS(weldLine.Segments.FirstOrDefault().StartPoint);

                var pt1 = localPlateSystem.TransformToLCS(weldLine.Segments.Last()?.EndPoint);

                IPoint3D edgePoint = null, weldMiddlePoint = null;
                // The weld end closer to the edge line is chosen. For example, pt0.Y = 0.01 and
                // pt1.Y = 0.0 select the end point, and its node is looked up on the other plate.
                if (Math.Abs(pt1.Y) < Math.Abs(pt0.Y))
                {
                    weldMiddlePoint = pt1;
                    edgePoint = GetPointEdge(plateB, weldLine.Segments.Last().EndPoint, analysisModel);
                }
                else
                {
                    weldMiddlePoint = pt0;
                    edgePoint = GetPointEdge(plateB, weldLine.Segments.FirstOrDefault().StartPoint, analysisModel);
                }

                if (edgePoint == null || weldMiddlePoint == null)
                {
                    ideaLogger.LogDebug("Mesh model points tranformation failed");
                    return null;
                }

                // Segment nodes are expected to rise in local X. For example, with nodes at X = 0,
                // 0.1 and 0.2, a weld point at 0.15 falls in the second segment. A point exactly
                // at a node's X matches the earlier segment first.
                for (int i = 0; i < segPoints.Count - 1; i++)
                {
                    var segmentPt0 = localPlateSystem.TransformToLCS(segPoints[i]);
                    var segmentPt1 = localPlateSystem.TransformToLCS(segPoints[i + 1]);
                    if (segmentPt0.X <= weldMiddlePoint.X && weldMiddlePoint.X <= segmentPt1.X)
                    {
                        return new Tuple<IPoint3D, IPoint3D, int>(segPoints[i], segPoints[i + 1], (edgePoint as Node).Id);
                    }
                }
            }

            return null;
        }

        private IPoint3D GetPointEdge(IPlate edge, IPoint3D pt, IAnalysisModel analysisModel)
        {
            // Searches the nodes of the plate's 2D elements for an exact coordinate match within
            // 1e-10; a plate with no elements in the map gives null.
            if (analysisModel.MapStructuralElem2D.TryGetValue(edge.UniqueId, out IList<IFemElement2D> elems2D))
            {
                foreach (var nModel in AnalysisModelOperation.MemberNodes(elems2D, analysisModel))
                {
                    if (GeomOperation.IsEqual(nModel, pt, 1e-10))
                    {
                        return nModel;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Copies element sizes into target, keyed by the member Id instead of the member.
        /// </summary>
        private void AddElementSizes(IDictionary<IMember2D, double> source, IDictionary<int, double> target)
        {
            foreach (var memberSize in source)
            {
                target.Add(memberSize.Key.Id, memberSize.Value);
            }
        }
    }
}
