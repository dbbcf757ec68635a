/*
 * Turns pin connector grids and rod-to-plate welds into finite-element parts of an analysis model.
 * AddPins walks each pin grid's connected plates in consecutive pairs. For every fastener in a
 * pair it adds nodes on the fastener axis, a linear beam element between plates and, for inner
 * plates, short segments. It can also add contact links, RBE3 ties and a spring.
 * AddRodElemetsWeldsMpcInside spreads a unit line load from each rod bush point onto the plate
 * mesh and joins the two with CBush elements. All of this shares the instance counters
 * lastElemen1DId, lastPropertyId and lastConnectorUid, plus maxNodeId, internalContactPoints and
 * drivedPoints.
 */
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI;
using CI.DataModel;
using CI.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Model;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using WelmeVan;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using System;
using CI.StructModel;
using PrideZa.Diagnostics;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Gathers the mesh node ids of every plate of the beam that has 2D elements in
        /// MapStructuralElem2D; plates without a mesh entry are skipped. Duplicates are removed
        /// only within one plate by AreaNodes, so a node shared by two plates appears once per
        /// plate.
        /// </summary>
        private IList<int> BeamNodes(IConnectedBeam ebeam, IAnalysisModel analysisModel)
        {

            IList<int> beamNodes = new List<int>();

            foreach (var plate in ebeam.Plates)
            {

                if (analysisModel.MapStructuralElem2D.TryGetValue(plate.Value.UniqueId, out var test))
                {
                    IList<int> platesNodes = this.AreaNodes(test);
                    beamNodes.AddRange(platesNodes);
                }
            }

            return beamNodes;
        }

        /// <summary>
        /// Returns each distinct node id of the given elements in first-seen order: three per
        /// triangle, a fourth only when IsQuad4. An empty list gives an empty result. The
        /// List.Contains checks make this quadratic in the node count.
        /// </summary>
        protected IList<int> AreaNodes(IList<IFemElement2D> femElems)
        {
            IList<int> nodes = new List<int>();
            foreach (var femElement in femElems)
            {
                if (!nodes.Contains(femElement.IdNode0))
                    nodes.Add(femElement.IdNode0);

                if (!nodes.Contains(femElement.IdNode1))
                    nodes.Add(femElement.IdNode1);

                if (!nodes.Contains(femElement.IdNode2))
                    nodes.Add(femElement.IdNode2);

                if (femElement.IsQuad4)
                {
                    if (!nodes.Contains(femElement.IdNode3))
                        nodes.Add(femElement.IdNode3);
                }
            }
            return nodes;
        }

        /// <summary>
        /// pridava elementy modelu do modelu analyzy 
        /// </summary>
        public void AddPins(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            // Must run before the loop, because the per-pair element key further down multiplies
            // the pair index by lastConnectorUid.
            this.SetLastConnectorUid(connectionModel);

            //Init map for pins
            analysisModel.MapPinElementNodes.Clear();

            // Only pin grids are handled here; other connector grid kinds in ConnectorGrids are
            // ignored.
            foreach (var grid in connectionModel.ConnectorGrids.Values.OfType<IPinGrid>())
            {

                var fasteners = grid.Fasteners;
                // The first pair of plates owns the pin's start node; the flag for the last pair
                // is raised inside the loop when its index is reached.
                bool createMainNodeInFirstPlate = true;
                bool createMainNodeInLastPlate = false;
                // One beam property is built from the first fastener and used for every pin
                // element of the grid. With no fasteners it is null and the fastener loop below
                // never runs.
                var propPin = fasteners.Any() ? this.CreateConnectorPropBeamLinear(fasteners[0], analysisModel) : null;
                if (propPin != null)
                    ((AnalysisModelK2)analysisModel).PhysicalTypes1D.Add(propPin);

                // store main nodes foreach pin
                IDictionary<int, Node> pinUidMainNodeInFirstPlate = new Dictionary<int, Node>();

                // store nodes in middle of second plates for create celas elements
                IDictionary<int, Node> middleNodeInFirstPlateForCelas = new Dictionary<int, Node>();
                // Per fastener UniqueId, these hold the celas nodes at the mid-plane of the
                // current pair's first and second plate. Between the two the spring is added.
                IDictionary<int, Node> middleNodeInSecondPlateForCelas = new Dictionary<int, Node>();


                // Iterates over neighbouring plates: with three parts it runs i=0 (plates 0,1) and
                // i=1 (plates 1,2). With fewer than two parts nothing is created.
                for (int i = 0; i < grid.ConnectedParts.Count - 1; i++)
                {
                    // With two parts, i=0 is both the first and the last pair, so both flags are
                    // true at once.
                    if (i == grid.ConnectedParts.Count - 2)
                    {
                        createMainNodeInLastPlate = true;
                    }


                    var firstPlate = grid.ConnectedParts[i].Plate;
                    var secondPlate = grid.ConnectedParts[i + 1].Plate;

                    // A contact is added once per plate pair, even when several grids join the
                    // same plates.
                    if (!ContainsContact(analysisModel, firstPlate, secondPlate))
                    {
                        AddContact(analysisModel, firstPlate, secondPlate);
                    }

                    if (fasteners.Any())
                    {
                        // The grid LCS gives the local Z used for the quarter-thickness shifts and
                        // the Y axis used as element direction.
                        Matrix44 connectorLCS = grid.LCS as Matrix44;
                        foreach (var fastener in fasteners)
                        {
                            //Add dependent node in the middle of first plate          
                            IPoint3D fastenerPointInFastenerAxisAndFirstMiddlePlate = GetFastenerPointInFastenerAxisAndFirstPlateMiddlePlane(fastener, firstPlate, secondPlate, grid);
                            IPoint3D fastenerPointInFastenerAxisAndSecondMiddlePlate = GetFastenerPointInFastenerAxisAndSecondPlateMiddlePlane(fastener, firstPlate, secondPlate, grid);


                            Node main = null;

                            // Only the first pair creates a start node in its first plate; in
                            // later pairs main stays null and the start comes from the stored rr
                            // node.
                            if (createMainNodeInFirstPlate)
                            {
                                main = this.AddAnalysisNode(fastenerPointInFastenerAxisAndFirstMiddlePlate, analysisModel);
                            }

                            // A node at the second plate's mid-plane is created for every pair. It
                            // is the pin end for the last pair and the centre of the two short
                            // segments otherwise.
                            Node mainLast = this.AddAnalysisNode(fastenerPointInFastenerAxisAndSecondMiddlePlate, analysisModel);

                            //Add dependent nodes for contact elems
                            Node rl = null;
                            Node rr = null;

                            // For an inner plate two extra nodes sit a quarter of its thickness
                            // either side of the mid-plane; for a 20 mm plate they lie 5 mm below
                            // and above mainLast.
                            if (!createMainNodeInLastPlate)
                            {
                                IPoint3D pointForContactElementMinus = this.MovePointPlateQuarterThickMinus(fastenerPointInFastenerAxisAndSecondMiddlePlate, connectorLCS, secondPlate.Thickness);
                                IPoint3D pointForContactElementPlus = this.MovePointPlateQuarterThickPlus(fastenerPointInFastenerAxisAndSecondMiddlePlate, connectorLCS, secondPlate.Thickness);
                                rl = this.AddAnalysisNode(pointForContactElementMinus, analysisModel);
                                rr = this.AddAnalysisNode(pointForContactElementPlus, analysisModel);
                            }


                            IList<IFemElement1D> locElems = new List<IFemElement1D>(1);
                            Node fromMainNode;
                            // The pin element of the first pair starts at main; later pairs start
                            // at the rr node saved by the previous pair for the same fastener.
                            if (createMainNodeInFirstPlate)
                            {
                                fromMainNode = main;

                            }
                            else
                            {
                                Node mainInFirstPlate;
                                if (pinUidMainNodeInFirstPlate.TryGetValue(fastener.UniqueId, out mainInFirstPlate))
                                {
                                    fromMainNode = mainInFirstPlate;
                                }
                                else
                                {
                                    // Reached when a later pair finds no saved node for this
                                    // fastener; the error is logged and main is used instead.
                                    ideaLogger.LogError("Incorrect model for mupliple pins", null);
                                    fromMainNode = main;
                                }
                            }

                            Node toMainNode;
                            IPoint3D toMainNodePoint;
                            // The last pair ends exactly at the second plate's mid-plane.
                            // Otherwise the pin stops at rl, and rr is kept so the next pair
                            // continues from the other side of this plate.
                            if (createMainNodeInLastPlate)
                            {
                                toMainNode = mainLast;
                                toMainNodePoint = new Point3D(mainLast.X, mainLast.Y, mainLast.Z);
                            }
                            else
                            {
                                toMainNode = rl;
                                toMainNodePoint = new Point3D(rl.X, rl.Y, rl.Z);

                                //store pin main node in first plate for celas
                                Node storedNode;
                                // Replaces any node saved by an earlier pair, so each fastener
                                // keeps only the rr of the latest inner plate.
                                if (pinUidMainNodeInFirstPlate.TryGetValue(fastener.UniqueId, out storedNode))
                                {
                                    pinUidMainNodeInFirstPlate.Remove(fastener.UniqueId);
                                    pinUidMainNodeInFirstPlate.Add(fastener.UniqueId, rr);
                                }
                                else
                                {
                                    pinUidMainNodeInFirstPlate.Add(fastener.UniqueId, rr);
                                }
                            }

                            // IDs come from the shared counter lastElemen1DId, post-incremented.
                            // The orientation vector is the grid LCS Y axis, and the length is the
                            // straight distance between the end nodes.
                            var locElem = new FemElement1D((FemElement1DType)0);
                            locElem.ID = lastElemen1DId++;
                            locElem.IdBeginNode = fromMainNode.Id;
                            locElem.IdEndNode = toMainNode.Id;
                            locElem.Length = GeomOperation.Distance(fromMainNode, toMainNode);
                            locElem.IdPhysicalType1D = this.AddPhysicalTypes1D(propPin, analysisModel);
                            locElem.DirectionX = connectorLCS.AxisY.DirectionX;
                            locElem.DirectionY = connectorLCS.AxisY.DirectionY;
                            locElem.DirectionZ = connectorLCS.AxisY.DirectionZ;

                            AnalysisModelOperation.SetPrincipleDirrection(locElem, connectorLCS, null);
                            analysisModel.FemElements1D.Add(locElem);

                            locElems.Add(locElem);

                            // Records the end nodes of each pin element under its element ID, so
                            // the pin's two nodes can later be found from the element.
                            analysisModel.MapPinElementNodes.Add(locElem.ID, (fromMainNode, toMainNode));

                            // main element in case of multiple pins connected by one plate 
                            if (!createMainNodeInLastPlate)
                            {

                                var shortSegmentProp = this.CreateConnectorPropBeamLinear(fasteners[0], analysisModel);
                                ((AnalysisModelK2)analysisModel).PhysicalTypes1D.Add(shortSegmentProp);

                                IFemElement1D minusSideSegment = new FemElement1D((FemElement1DType)0);
                                minusSideSegment.ID = lastElemen1DId++;
                                minusSideSegment.IdBeginNode = rl.Id;
                                minusSideSegment.IdEndNode = mainLast.Id;
                                minusSideSegment.Length = GeomOperation.Distance(rl, mainLast);
                                minusSideSegment.IdPhysicalType1D = this.AddPhysicalTypes1D(shortSegmentProp, analysisModel);
                                minusSideSegment.DirectionX = connectorLCS.AxisY.DirectionX;
                                minusSideSegment.DirectionY = connectorLCS.AxisY.DirectionY;
                                minusSideSegment.DirectionZ = connectorLCS.AxisY.DirectionZ;
                                AnalysisModelOperation.SetPrincipleDirrection(minusSideSegment, null, null);
                                analysisModel.FemElements1D.Add(minusSideSegment);

                                IFemElement1D plusSideSegment = new FemElement1D((FemElement1DType)0);
                                plusSideSegment.ID = lastElemen1DId++;
                                plusSideSegment.IdBeginNode = mainLast.Id;
                                plusSideSegment.IdEndNode = rr.Id;
                                plusSideSegment.Length = GeomOperation.Distance(mainLast, rr);
                                plusSideSegment.IdPhysicalType1D = this.AddPhysicalTypes1D(shortSegmentProp, analysisModel);
                                plusSideSegment.DirectionX = connectorLCS.AxisY.DirectionX;
                                plusSideSegment.DirectionY = connectorLCS.AxisY.DirectionY;
                                plusSideSegment.DirectionZ = connectorLCS.AxisY.DirectionZ;
                                AnalysisModelOperation.SetPrincipleDirrection(plusSideSegment, null, null);
                                analysisModel.FemElements1D.Add(plusSideSegment);

                            }

                            // store pin elements for sectionProblem
                            int key = fastener.UniqueId + i * this.lastConnectorUid;
                            analysisModel.MapStructuralElem1D.Add(key, locElems);
                            IList<int> fem1DIdsInLocConnectors;
                            // MapConnectorElement collects, per fastener, the keys of all its pair
                            // elements, creating the list on first use.
                            if (!analysisModel.MapConnectorElement.TryGetValue(fastener.UniqueId, out fem1DIdsInLocConnectors))
                            {
                                fem1DIdsInLocConnectors = new List<int>();
                                analysisModel.MapConnectorElement.Add(fastener.UniqueId, fem1DIdsInLocConnectors);
                            }
                            fem1DIdsInLocConnectors.Add(key);

                            // ADDING CELAS ELEMENT AT PIN POSITION coord must be done in GCS
                            if (analysisModel.MeshSetupData.AddBoreHoles)
                            {
                                // With d=0.02 and E=2.1e11, Ares=π·0.0004≈0.001257. For a fastener
                                // length of 0.04 the stiffness is 2.1e11·0.001257/0.04/1e8≈66.
                                double Ares = Math.PI * Math.Pow(fastener.Properties.Diameter, 2);
                                double celasStifnessXMax = fastener.Properties.E * Ares / fastener.Length / 1e8;

                                //store nodes in middle of connecting materials

                                if (createMainNodeInFirstPlate)
                                {

                                    AddSimpleContactElements(analysisModel, fastener.UniqueId, main.Id, firstPlate, this.internalContactPoints);
                                    SetBoltNodeLCS(analysisModel, main, firstPlate, fastener);
                                    var contactNodes = GetContactNodes(fastener.UniqueId, firstPlate, this.internalContactPoints);
                                    bool create123456 = true;
                                    ConnectPointToMeshUnitRBE3Pin(main, contactNodes, create123456, analysisModel);


                                    Node mainFirstPlateForCelasTemp = this.AddAnalysisNode(fastenerPointInFastenerAxisAndFirstMiddlePlate, analysisModel);
                                    this.StoreMiddleNodeInPlateForCelas(middleNodeInFirstPlateForCelas, fastener, mainFirstPlateForCelasTemp);
                                    SetBoltNodeLCS(analysisModel, mainFirstPlateForCelasTemp, firstPlate, fastener);
                                    var celasContactNodes = GetContactNodes(fastener.UniqueId, firstPlate, this.internalContactPoints);
                                    ConnectPointToMeshUnitRBE3Pin(mainFirstPlateForCelasTemp, celasContactNodes, false, analysisModel);
                                }
                                else
                                {
                                    Node firstMainNodeInsidePlateCelas;
                                    if (middleNodeInSecondPlateForCelas.TryGetValue(fastener.UniqueId, out firstMainNodeInsidePlateCelas))
                                    {
                                        StoreMiddleNodeInPlateForCelas(middleNodeInFirstPlateForCelas, fastener, firstMainNodeInsidePlateCelas);
                                    }
                                    else
                                    {
                                        ideaLogger.LogError("Incorrect model for mupliple pins - celas nodes", null);
                                    }
                                }

                                // In the last pair the celas node is placed at toMainNodePoint,
                                // which is mainLast's position, as a separate node from mainLast.
                                if (createMainNodeInLastPlate)
                                {

                                    AddSimpleContactElements(analysisModel, fastener.UniqueId, mainLast.Id, secondPlate, this.internalContactPoints);
                                    SetBoltNodeLCS(analysisModel, mainLast, secondPlate, fastener);
                                    Node mainInsideSecondPlateCelasTemp = this.AddAnalysisNode(toMainNodePoint, analysisModel);
                                    StoreMiddleNodeInPlateForCelas(middleNodeInSecondPlateForCelas, fastener, mainInsideSecondPlateCelasTemp);
                                    SetBoltNodeLCS(analysisModel, mainInsideSecondPlateCelasTemp, secondPlate, fastener);
                                    var secondPlateContactNodes = GetContactNodes(fastener.UniqueId, secondPlate, this.internalContactPoints);
                                    ConnectPointToMeshUnitRBE3Pin(mainInsideSecondPlateCelasTemp, secondPlateContactNodes, false, analysisModel);
                                }
                                else
                                {

                                    AddSimpleContactElements(analysisModel, fastener.UniqueId, mainLast.Id, secondPlate, this.internalContactPoints);
                                    SetBoltNodeLCS(analysisModel, mainLast, secondPlate, fastener);
                                    Node secondPlateMiddleNode = this.AddAnalysisNode(fastenerPointInFastenerAxisAndSecondMiddlePlate, analysisModel);

                                    StoreMiddleNodeInPlateForCelas(middleNodeInSecondPlateForCelas, fastener, secondPlateMiddleNode);
                                    SetBoltNodeLCS(analysisModel, secondPlateMiddleNode, secondPlate, fastener);
                                    var secondPlateContactNodes = GetContactNodes(fastener.UniqueId, secondPlate, this.internalContactPoints);
                                    ConnectPointToMeshUnitRBE3Pin(secondPlateMiddleNode, secondPlateContactNodes, false, analysisModel);
                                }

                                (Node, Node) nodesForCelas = GetCelasNodesAccToConnector(middleNodeInFirstPlateForCelas, middleNodeInSecondPlateForCelas, fastener);
                                this.AddSpring(analysisModel, nodesForCelas.Item1.Id, nodesForCelas.Item2.Id, celasStifnessXMax, 3);

                            }

                        }
                        // Cleared after the first pair with fasteners, so all following pairs
                        // reuse stored nodes instead of creating new start nodes.
                        createMainNodeInFirstPlate = false;
                    }
                }

            }
        }

        /// <summary>
        /// Return celas nodes for given connector acc. to the dictionaries with nodes 
        /// in the middle of the first and the second plates.
        /// </summary>
        private (Node, Node) GetCelasNodesAccToConnector(
            IDictionary<int, Node> middleNodeInFirstPlateForCelas,
            IDictionary<int, Node> middleNodeInSecondPlateForCelas,
            IConnector connector)
        {
            // Looks up both celas nodes by the connector's UniqueId; a missing entry yields null
            // in that slot and logs an error with the dictionary and id.
            Node middleNodeInFirstPlate;
            Node rlFirst;
            if (middleNodeInFirstPlateForCelas.TryGetValue(connector.UniqueId, out rlFirst))
            {
                middleNodeInFirstPlate = rlFirst;
            }
            else
            {
                middleNodeInFirstPlate = null;
                ideaLogger.LogError("Incorrect node for celas in pins {middleNodeInFirstPlateForCelas}, {connectorUniqueId}",
                    middleNodeInFirstPlateForCelas, connector.UniqueId);
            }


            Node middleNodeInSecondPlate;
            Node rlSecond;
            if (middleNodeInSecondPlateForCelas.TryGetValue(connector.UniqueId, out rlSecond))
            {
                middleNodeInSecondPlate = rlSecond;
            }
            else
            {
                middleNodeInSecondPlate = null;
                ideaLogger.LogError("Incorrect node for celas in pins {middleNodeInSecondPlateForCelas}, {connectorUniqueId}",
                    middleNodeInSecondPlateForCelas, connector.UniqueId);
            }

            return (middleNodeInFirstPlate, middleNodeInSecondPlate);
        }

        /// <summary>
        /// Store middle nodes in the plate for create celas elements
        /// </summary>
        private void StoreMiddleNodeInPlateForCelas(
            IDictionary<int, Node> middleNodeInPlateForCelas,
            IConnector connector,
            Node nodeForAxiaxlStiffCatch)
        {
            // Overwrites any existing entry for the connector, so the map always holds the node
            // from the latest call.
            Node rl;
            if (middleNodeInPlateForCelas.TryGetValue(connector.UniqueId, out rl))
            {
                middleNodeInPlateForCelas.Remove(connector.UniqueId);
                middleNodeInPlateForCelas.Add(connector.UniqueId, nodeForAxiaxlStiffCatch);
            }
            else
            {
                middleNodeInPlateForCelas.Add(connector.UniqueId, nodeForAxiaxlStiffCatch);
            }
        }

        /// <summary>
        /// Move point to positive direction
        /// </summary>
        private IPoint3D MovePointPlateQuarterThickPlus(
            IPoint3D pt,
            IMatrix44 gridLcs,
            double plateThick)
        {
            // Shifts along the grid's local Z: with plateThick 12 the point moves +3 in local Z
            // before going back to global coordinates.
            IPoint3D ptInLcs = gridLcs.TransformToLCS(pt);
            ptInLcs.Z += plateThick / 4;
            return gridLcs.TransformToGCS(ptInLcs);
        }

        /// <summary>
        /// Move point to negative direction
        /// </summary>
        private IPoint3D MovePointPlateQuarterThickMinus(
            IPoint3D pt,
            IMatrix44 gridLcs,
            double plateThick)
        {
            // Mirror of the plus shift: with plateThick 12 the point moves −3 in local Z of the
            // grid LCS.
            IPoint3D ptInLcs = gridLcs.TransformToLCS(pt);
            ptInLcs.Z -= plateThick / 4;
            return gridLcs.TransformToGCS(ptInLcs);
        }

        /// <summary>
        /// Metoda pridava rodove prvky a elementy svaru
        /// </summary>
        public void AddRodElemetsWeldsMpcInside(IAnalysisModel analysisModel, IWeld weld)
        {
            // find all parts of weld
            IConnectedBeam beamRod = null;
            IPlate plate = null;
            // Stops without changes when the weld cannot be split into a rod beam and a plate.
            if (!AnalysisModelCreatorOperations.GetRODparts(weld, ref beamRod, ref plate))
                return;

            // Node ids are set to start one above the highest id present in the model.
            maxNodeId = this.GetMaxNodeId(analysisModel.Nodes) + 1;

            // Get material of Rod
            IMatSteel steelRod = beamRod.CrossSection.Components.Items.First().Material as IMatSteel;

            // Get Thicness and height if rod
            double rodThickness = Math.Max(beamRod.CrossSection.Bounds.Height, beamRod.CrossSection.Bounds.Width);

            // spread load
            double spreadLength = 1;

            IList<IPoint3D> workWeldPoints = new List<IPoint3D>();
            // Registers an empty point list for the weld only when the weld has no entry yet.
            if (!analysisModel.MapWeldPoints.ContainsKey(weld.UniqueId))
            {
                analysisModel.MapWeldPoints.Add(weld.UniqueId, workWeldPoints);
            }

            // Find rod nodes
            IList<IFemElement1D> rodElements;
            // Needs at least two rod elements; l is the distance between the first two rod nodes
            // and is used as the bush length.
            if (analysisModel.MapStructuralElem1D.TryGetValue(AnalysisModelOperation.StructRodId(beamRod.Id), out rodElements) && rodElements.Count >= 2)
            {
                IList<IPoint3D> rodNodes = AnalysisModelCreatorOperations.GetRodNodes(analysisModel, rodElements);
                double l = GeomOperation.Distance(rodNodes[0], rodNodes[1]);

                // get coordinate system of plate according to rod (Z is perpendincular to plate) 
                Matrix44 lcsRegion = GeomOperation.MatrixRegion(plate.Geometry);
                // A point one unit along the plate normal from the first rod node fixes the plane
                // of the weld LCS built from the rod's first two nodes.
                IPoint3D normalPoint = new Matrix44(lcsRegion) { Origin = rodNodes[0] }.TransformToGCS(new Point3D(0, 0, 1));
                Matrix44 lcsRegionWeld = GeomOperation.GetLCSMatrix(rodNodes[0], rodNodes[1], normalPoint);

                // Bush nodes are sought within half the rod thickness plus 0.001. For thickness
                // 0.02 that is 0.011. Each entry's key is a node id, and its two points are where
                // plate links are attempted.
                var rodBushNodes = AnalysisModelCreatorOperations.GetRodNodesBush(analysisModel, lcsRegionWeld, rodNodes, 0.5 * rodThickness + 0.001);

                IList<IFemElement2D> elems2D = null;
                if (analysisModel.MapStructuralElem2D.TryGetValue(plate.UniqueId, out elems2D))
                {
                    // Get plate nodes
                    IList<IPoint3D> regionNodes = GetRegionNodes(analysisModel, elems2D);

                    // Create nodes PROJECT -geometry update!
                    WelmeVan.AnalysisFreeLoad freeLoadCalculator = new WelmeVan.AnalysisFreeLoad(base.CreateTransformedNodesForRegion(regionNodes, plate.Geometry), elems2D);

                    // Links are created only when the calculator reports no error; ReleaseMem
                    // still runs afterwards.
                    if (freeLoadCalculator.GetErrNum() == 0)
                    {
                        // The loaded line is pbush0 long and impulse is 1/pbush0, so the total
                        // load is one. With thickness 0.02, pbush0=0.018 and impulse≈55.6.
                        double pbush0 = rodThickness * 0.9;
                        double impulse = (spreadLength / pbush0);

                        // create new property for rod element type
                        IPBush connectorPropBeamLinear = CreatePbushPropertyForRod(analysisModel, rodThickness, l, steelRod);

                        // Each bush node gets up to two CBush links, one per point, and only where
                        // AddLinkRod returns a node.
                        foreach (var item in rodBushNodes)
                        {
                            IPoint3D point1 = item.Value[0];
                            IPoint3D point2 = item.Value[1];

                            // analysise node on element
                            Node node1 = AddLinkRod(lcsRegionWeld, point1, pbush0, impulse, lcsRegion, freeLoadCalculator, analysisModel);
                            if (node1 != null)
                            {
                                CBush celas = new CBush();
                                celas.IdPhysicalType1D = connectorPropBeamLinear.ID;
                                celas.IdBeginNode = item.Key;
                                celas.IdEndNode = node1.Id;
                                celas.ID = lastElemen1DId++;

                                // Only the direction of the weld LCS Z axis is used. AddLinkRod
                                // moves that matrix's origin, which leaves the axis directions
                                // unchanged.
                                celas.DirectionX = lcsRegionWeld.AxisZ.DirectionX;
                                celas.DirectionY = lcsRegionWeld.AxisZ.DirectionY;
                                celas.DirectionZ = lcsRegionWeld.AxisZ.DirectionZ;

                                analysisModel.CBushs.Add(celas);
                            }

                            // analysise node on element
                            Node node2 = AddLinkRod(lcsRegionWeld, point2, pbush0, impulse, lcsRegion, freeLoadCalculator, analysisModel);
                            if (node2 != null)
                            {
                                CBush celas = new CBush();
                                celas.IdPhysicalType1D = connectorPropBeamLinear.ID;
                                celas.IdBeginNode = item.Key;
                                celas.IdEndNode = node2.Id;
                                celas.ID = lastElemen1DId++;

                                celas.DirectionX = lcsRegionWeld.AxisZ.DirectionX;
                                celas.DirectionY = lcsRegionWeld.AxisZ.DirectionY;
                                celas.DirectionZ = lcsRegionWeld.AxisZ.DirectionZ;

                                analysisModel.CBushs.Add(celas);
                            }
                        }
                    }

                    freeLoadCalculator.ReleaseMem();
                }

                // deallocate memory
                analysisModel.MapedNodes.Clear();
            }
        }

        /// <summary>
        /// The square side is half the rod thickness, A is side squared, Ib is l·side and Iz is
        /// side·l³/12. With thickness 0.02, l=0.1 and E=2.1e11, the axial stiffness E·A/l =
        /// 2.1e11·1e-4/0.1 = 2.1e8.
        /// </summary>
        private IPBush CreatePbushPropertyForRod(IAnalysisModel analysisModel, double rodThickness, double l, IMatSteel mat)
        {
            double thicknessCoef = 0.5;
            double thicknessSquare = rodThickness * thicknessCoef;
            double A = thicknessSquare * thicknessSquare;
            double Ib = l * thicknessSquare;
            double Iz = thicknessSquare * l * l * l / 12;
            IPBush connectorPropBeamLinear = new PBush();
            // Each call takes a new ID from the shared lastPropertyId counter and adds the
            // property to PBushs.
            connectorPropBeamLinear.ID = lastPropertyId++;
            connectorPropBeamLinear[0] = mat.E * A / l;
            connectorPropBeamLinear[1] = mat.G * Ib / l;
            connectorPropBeamLinear[2] = mat.G * Ib / l;
            connectorPropBeamLinear[3] = mat.G * Ib / l;
            connectorPropBeamLinear[4] = mat.E * Iz / l;
            connectorPropBeamLinear[5] = mat.E * Iz / l;

            analysisModel.PBushs.Add(connectorPropBeamLinear);
            return connectorPropBeamLinear;
        }

        /// <summary>
        /// Creates analysis node
        /// </summary>
        /// <param name="nodePointPos">position of added node</param>
        /// <param name="spreadLength">spread length of analysis load from centre point</param>
        /// <param name="impuls">multiply constant for analysis load</param>
        /// <param name="lcsRegion">lcs of plate</param>
        /// <param name="freeLoadCalculator">free load calculator - analyzer</param>
        private Node AddLinkRod(IMatrix44 lcsRegionWeld, IPoint3D nodePointPos, double spreadLength, double impuls, Matrix44 lcsRegion, AnalysisFreeLoad freeLoadCalculator, IAnalysisModel analysisModel)
        {
            Node node1 = null;
            // Mutates the caller's matrix: the origin moves to the node position, so the line of
            // length spreadLength is centred on it along the weld's local X.
            lcsRegionWeld.Origin = nodePointPos;
            IPoint3D point1 = lcsRegionWeld.TransformToGCS(new Point3D(spreadLength * 0.5, 0, 0));
            IPoint3D point2 = lcsRegionWeld.TransformToGCS(new Point3D(-spreadLength * 0.5, 0, 0));

            // The line end points are given to the calculator in the plate's local coordinates.
            IPoint3D point1Plate = lcsRegion.TransformToLCS(point1);
            IPoint3D point2Plate = lcsRegion.TransformToLCS(point2);

            freeLoadCalculator.AddLineLoad(point1Plate, point2Plate, impuls, impuls);

            // Returns the nodal forces produced by the line load just added.
            IList<ForceInNode> loadPoints = freeLoadCalculator.GetAnalysedLoad(2, 0.001);

            if (loadPoints.Count > 0)
            {
                // The node is added as soon as any load points exist, and stays in the model even
                // when the later checks return null.
                Node cp = AddAnalysisNode(nodePointPos, analysisModel);
                // Requires at least half of the unit line load to land on the plate mesh before
                // the node is tied to it with an RBE3.
                if (loadPoints.Sum(b => b.ForceZ) >= 0.5)
                {
                    this.FixWeights(loadPoints);
                    if (this.CreateRbe3Refg123456_Refc123_1nodeRefc123456(cp, loadPoints, analysisModel))
                    {
                        // A node is returned, recorded in drivedPoints and given dependencies only
                        // when the RBE3 was created.
                        this.drivedPoints.Add(cp.Id);
                        this.SetDependencies(cp.Id, loadPoints);
                        node1 = cp;
                    }
                }
            }
            // Clears the line load so the shared calculator starts empty for the next point.
            freeLoadCalculator.ResetAll();
            return node1;
        }
    }
}
