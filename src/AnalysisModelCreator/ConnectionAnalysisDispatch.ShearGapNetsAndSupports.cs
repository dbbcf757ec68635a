/*
 * Builds the mesh pieces around fastener holes and the support constraints for a connection
 * analysis model. For each fastener grid that is not a headed stud or reinforcement anchor,
 * AddBoreHolesShearGapNets projects every fastener onto its connected plates. It then meshes rings
 * of quad shell elements around each hole through CreateShearGapNetFlexibleSize, stretching them
 * along the slot for slotted holes. The ring nodes go into a shared dictionary keyed by connector
 * id and plate. AddSimpleContactElements later reads those rings to tie a centre node to the hole
 * edge and to link neighbouring rings with gap elements, so AddBoreHolesShearGapNets must run
 * first. AddSpc turns the stored support node sets into single-point constraints, and the element,
 * property and coordinate-system id counters advance as items are created.
 */
namespace AnalysisModelCreator
{
    using AnalysisModel;
    using AnalysisModelCreator;
    using AnalysisModelCreatorConnection;
    using CI;
    using CI.DataModel;
    using CI.Geometry3D;
    using WelmeVan;
    using SyneLin.Connections.Model;
    using SyneLin.ConnectionCalculator;
    using SyneLin.ConnectionCalculator.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Connection analysis.
    /// </summary>
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Add boreholes.
        /// </summary>
        /// <param name="analysisModel">Analysis model.</param>
        /// <param name="connectionModel">Connection model.</param>
        protected void AddBoreHolesShearGapNets(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            // Called before the AddBoreHoles check, so it runs even when no hole nets are meshed.
            this.AddRigidBoltPlates(connectionModel);

            if (this.meshSetup.AddBoreHoles)
            {
                // The shared map is created only once and is not cleared here. A null map makes
                // AddSimpleContactElements skip all gap creation.
                if (internalContactPoints == null)
                {
                    internalContactPoints = new Dictionary<int, IDictionary<IPlate, IList<IList<IPoint3D>>>>();
                }

                foreach (var pair in connectionModel.ConnectorGrids)
                {
                    var grid = pair.Value;
                    if (grid != null)
                    {
                        // The order of the connected parts matters below: consecutive entries are
                        // paired as plate0 and plate1.
                        var connectedSteelParts = this.ConnectedSteelParts(grid);

                        // studs are fully handled by the SlippageAnalysisModelCreator
                        bool isAnchor = grid is IAnchorGrid ag && AnchorCalculatorHelper.IsHeadedStudOrReinforcementAnchor(ag.AnchorTypeData);

                        if (!isAnchor)
                        {
                            var connectors = grid.Fasteners;
                            // ToDictionary throws if two fasteners in the grid share a UniqueId.
                            // The map lets node points, which carry only the connector id, find
                            // their connector again.
                            var connectorDict = connectors.ToDictionary(g => g.UniqueId);

                            // Mind the argument order below: radius fills the callee's ri (inner
                            // radius) and ri, twice the radius, fills its re (outer radius). A
                            // radius of 0.009 gives a net reaching from 0.009 to 0.018; re = 1
                            // only scales.
                            double radius = this.GetHoleRadius(grid);
                            double re = 1d;
                            double ri = radius * re * 2;
                            // With a single connected part, every fastener gets exactly one net on
                            // that plate.
                            if (connectedSteelParts.Count == 1)
                            {
                                IPlate plate = connectedSteelParts[0].Plate;
                                var nodePoints = new List<IPoint3D>();
                                foreach (var connector in connectors)
                                {
                                    // The position in the grid's XY plane goes from the grid LCS
                                    // to global coordinates, then into the plate LCS. Zeroing Z
                                    // there projects it onto the plate's local XY plane before it
                                    // returns to global, so the net centre lies in the plate plane
                                    // even when the grid is offset from it.
                                    var point = connector.PositionInGrid;
                                    Point3D gridPos = new Point3D(point.X, point.Y, 0);
                                    var posInPlateLcs = grid.LCS.TransformToGCS(gridPos);
                                    var posInPlate = plate.LCS.TransformToLCS(posInPlateLcs);
                                    posInPlate.Z = 0;

                                    var nodePoint = plate.LCS.TransformToGCS(posInPlate);
                                    nodePoints.Add(nodePoint);
                                    // The connector id is stamped on the point so the next loop
                                    // can look the connector up and key the stored rings by it.
                                    nodePoint.Id = connector.UniqueId;
                                }

                                // One matrix is reused with only its origin moved per fastener.
                                // GetHoleLcs copies it before rotating, so one slotted hole's
                                // rotation does not carry over to the next fastener.
                                var lcsb = new Matrix44(plate.LCS);
                                foreach (var nodePoint in nodePoints)
                                {
                                    lcsb.Origin = nodePoint;
                                    var connector = connectorDict[nodePoint.Id];
                                    IList<IList<IPoint3D>> contactPointsPlate0 = new List<IList<IPoint3D>>();
                                    this.CreateShearGapNetFlexibleSize(
                                        connector,
                                        lcsb,
                                        radius,
                                        ri,
                                        plate,
                                        analysisModel,
                                        contactPointsPlate0);
                                    StoreContactPoints(nodePoint.Id, plate, contactPointsPlate0, internalContactPoints);
                                }
                            }
                            else
                            {
                                // Parts are walked as consecutive pairs, and each pair projects
                                // every fastener onto both plates of the pair.
                                for (int i = 0; i < connectedSteelParts.Count - 1; i++)
                                {
                                    IPlate plate0 = connectedSteelParts[i].Plate;
                                    IPlate plate1 = connectedSteelParts[i + 1].Plate;
                                    var nodePlate0Points = new List<IPoint3D>();
                                    var nodePlate1Points = new List<IPoint3D>();
                                    foreach (var connector in connectors)
                                    {
                                        var point = connector.PositionInGrid;
                                        Point3D gridPos = new Point3D(point.X, point.Y, 0);
                                        var posInPlateLcs = grid.LCS.TransformToGCS(gridPos);
                                        var posPlate0 = plate0.LCS.TransformToLCS(posInPlateLcs);
                                        posPlate0.Z = 0;
                                        var nodePlate0Point = plate0.LCS.TransformToGCS(posPlate0);

                                        var posPlate1 = plate1.LCS.TransformToLCS(posInPlateLcs);
                                        posPlate1.Z = 0;
                                        var nodePlate1Point = plate1.LCS.TransformToGCS(posPlate1);
                                        nodePlate0Points.Add(nodePlate0Point);
                                        nodePlate1Points.Add(nodePlate1Point);
                                        nodePlate0Point.Id = connector.UniqueId;
                                        nodePlate1Point.Id = connector.UniqueId;
                                    }

                                    // plate0 is meshed only for the first pair and plate1 for
                                    // every pair, so each plate in the chain gets one net per
                                    // fastener. With parts A, B, C, pair 0 meshes A and B and pair
                                    // 1 meshes only C. A second net for the same connector and
                                    // plate would also make StoreContactPoints throw. Plates in
                                    // rigidBoltPlates get no net.
                                    IMatrix44 lcsb;
                                    // used also on other parts, but do not add four gaps with same nodes 
                                    if (!this.rigidBoltPlates.Contains(plate0) && i == 0)
                                    {
                                        lcsb = new Matrix44(plate0.LCS);
                                        foreach (var nodePlate0Point in nodePlate0Points)
                                        {
                                            lcsb.Origin = nodePlate0Point;
                                            var connector = connectorDict[nodePlate0Point.Id];
                                            // This local list hides the field of the same name,
                                            // which is why the store call below must name
                                            // this.internalContactPoints explicitly.
                                            List<IList<IPoint3D>> internalContactPoints = new List<IList<IPoint3D>>();
                                            this.CreateShearGapNetFlexibleSize(
                                                connector,
                                                lcsb,
                                                radius,
                                                ri,
                                                plate0,
                                                analysisModel,
                                                internalContactPoints);
                                            StoreContactPoints(nodePlate0Point.Id, plate0, internalContactPoints, this.internalContactPoints);
                                        }
                                    }

                                    // the rigid bolt plates are always last
                                    if (!this.rigidBoltPlates.Contains(plate1))
                                    {
                                        // A fresh copy of plate1's LCS; the plate1 node points
                                        // were already projected into that plate's plane above.
                                        lcsb = new Matrix44(plate1.LCS);
                                        foreach (var nodePlate1Point in nodePlate1Points)
                                        {
                                            lcsb.Origin = nodePlate1Point;
                                            var connector = connectorDict[nodePlate1Point.Id];
                                            List<IList<IPoint3D>> internalContactPoints = new List<IList<IPoint3D>>();
                                            this.CreateShearGapNetFlexibleSize(
                                                connector,
                                                lcsb,
                                                radius,
                                                ri,
                                                plate1,
                                                analysisModel,
                                                internalContactPoints);
                                            StoreContactPoints(nodePlate1Point.Id, plate1, internalContactPoints, this.internalContactPoints);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get hole radius.
        /// </summary>
        /// <param name="grid">Fastener grid.</param>
        /// <returns>Hole radius.</returns>
        private double GetHoleRadius(IFastenerGrid grid)
        {
            // this clearance is due to mesh safety. However it should be in mesh propagation for fastener grids except the studs, which do not
            // need to have the clearance added - they are generated anyway
            double clearance = 0.001;
            // With a diameter of 0.016 this gives (0.016 + 0.001) × 0.5 = 0.0085. A bore hole of
            // 0.018 exceeds the diameter and gives 0.009 with no clearance; a bore hole not above
            // the diameter, such as 0, keeps the clearance result.
            double holeRadius = (grid.FastenerProperties.Diameter + clearance) * 0.5;
            if (grid.FastenerProperties.BoreHole > grid.FastenerProperties.Diameter)
            {
                holeRadius = grid.FastenerProperties.BoreHole * 0.5;
            }

            return holeRadius;
        }

        /// <summary>
        /// Builds a two-level map: connector id, then plate, then the list of rings. The inner Add
        /// throws if the same plate is stored twice for one connector.
        /// </summary>
        private void StoreContactPoints(int nconnectorId, IPlate plate, IList<IList<IPoint3D>> contactPointsSingle, IDictionary<int, IDictionary<IPlate, IList<IList<IPoint3D>>>> contactPoints)
        {
            if (!contactPoints.TryGetValue(nconnectorId, out var contactPointsPlates))
            {
                contactPointsPlates = new Dictionary<IPlate, IList<IList<IPoint3D>>>();
                contactPoints.Add(nconnectorId, contactPointsPlates);
            }

            contactPointsPlates.Add(plate, contactPointsSingle);
        }

        /// <summary>
        /// Returns a rotated copy and leaves the caller's matrix untouched. The rotation is about
        /// the copy's own Z axis, so the slot's long direction becomes the local X that CreateSlott
        /// stretches.
        /// </summary>
        private static IMatrix44 GetHoleLcs(ISlottedHoleProperties slottedHoleProperties, IMatrix44 lcsb)
        {
            // support for slotted holes
            IMatrix44 local_lcsb = new Matrix44(lcsb);
            if (slottedHoleProperties.IsSlottedHole() && slottedHoleProperties.Angle != 0)
            {
                local_lcsb.Rotate(slottedHoleProperties.Angle, local_lcsb.AxisZ);
            }

            return local_lcsb;
        }

        /// <summary>
        /// Non-slotted holes get 1, which makes the per-ring slot increment zero. With ri = r and
        /// re = 2r, as AddBoreHolesShearGapNets passes them, the result reduces to (SF + 1) / (2
        /// SF): SizeFactor 2 gives 0.75 and SizeFactor 1 gives 1.
        /// </summary>
        private static double GetSlottedHoleFactor(ISlottedHoleProperties slottedHoleProperties, double ri, double re)
        {
            if (slottedHoleProperties.IsSlottedHole())
            {
                // Factor is the ratio between the middle hole area and hole are in edge distance = ri && ri * SizeFactor                 
                return (ri * slottedHoleProperties.SizeFactor + ri) / (slottedHoleProperties.SizeFactor * re);
            }

            return 1;
        }

        /// <summary>
        /// Meshes an annulus between radius ri and re around the origin of lcsb as rings of nodes
        /// joined by quad shell elements, and registers it as a refinement region. It fills
        /// internalContactPoints with one node list per ring, hole edge first.
        /// </summary>
        protected void CreateShearGapNetFlexibleSize(
         IConnector connector,
         IMatrix44 lcsb,
         double ri,
         double re,
         IPlate plate,
         IAnalysisModel analysisModel,
         IList<IList<IPoint3D>> internalContactPoints)
        {
            // The net has at least 8 segments around the hole. With a known plate element size,
            // the count follows the outer circumference instead: re 0.018 and size 0.005 give
            // ceil(2π · 0.018 / 0.005) = ceil(22.6) = 23.
            const int nminelements = 8;
            int nelements = nminelements;

            // When the plate has no entry, plateElemSize stays 0. That keeps 8 segments and,
            // further down, a single band of elements.
            if (this.plateRegionElementSizes.TryGetValue(plate.UniqueId, out var plateElemSize))
            {
                // We need to computed elements on the are of edge distance ratios
                var da = (int)Math.Ceiling(2d * Math.PI * re / plateElemSize);
                nelements = Math.Max(nminelements, da);
            }

            // The list is registered under the refine point before it holds anything. It is filled
            // only after the rings are built, and with the last, outermost ring despite its name.
            IList<IPoint3D> lastContactPointsInner = new List<IPoint3D>(nelements);
            IList<IList<IPoint3D>> contactPoints = new List<IList<IPoint3D>>();
            Dictionary<int, IPoint3D> lokalPoints = new Dictionary<int, IPoint3D>();
            // Slot data is looked up per plate, so one connector can be slotted on one plate and
            // round on another.
            var slottedHoleProperties = connector?.GetSlottedHoleByPlateId(plate.UniqueId);
            var local_lcsb = GetHoleLcs(slottedHoleProperties, lcsb);

            double sizeFactor = GetSlottedHoleFactor(slottedHoleProperties, ri, re);

            // update plate with info about shear elements. Used for surface detection at stress analysis visualization
            if (!plateHoleShearElements.TryGetValue(plate.Geometry, out var pHeleShearRegions))
            {
                pHeleShearRegions = new Dictionary<RefinePoint, IList<IPoint3D>>();
                plateHoleShearElements.Add(plate.Geometry, pHeleShearRegions);
            }

            var refP = new RefinePoint();
            // The refinement radius scales with the inner radius and the mesh setup's
            // SizeRefinement, centred on the possibly rotated hole origin.
            refP.r = 2 * ri * this.meshSetup.SizeRefinement;
            refP.din = re * 2 * 0.383;
            refP.Point = local_lcsb.Origin;
            pHeleShearRegions.Add(refP, lastContactPointsInner);

            // The angular step between nodes; 8 segments give π/4.
            double alfa = 2 * Math.PI / nelements;

            // strain the element into the thickness
            double dr = re - ri;
            // The band count is dr divided by the element size and rounded. dr 0.009 with size
            // 0.005 gives 1.8, rounded to 2 bands of 0.0045 each. A size above twice dr rounds to
            // 0, which the next line raises to 1.
            int nyElement = plateElemSize > 0 ? (int)Math.Round(dr / plateElemSize) : 1;
            nyElement = Math.Max(nyElement, 1); // at least one element
            var dry = dr / nyElement;
            // The stretch factor passed to CreateSlott grows linearly from 1 on the hole edge to
            // sizeFactor on the outer ring. With SizeFactor 2 and radius r, the edge reaches 2r
            // along X and the outer ring 2r · 2 · 0.75 = 3r, so the band stays r wide along X as
            // in Y.
            var dslotdy = (sizeFactor - 1) / nyElement;
            // The inclusive bound builds nyElement + 1 rings: ring 0 at ri and the last ring at
            // re.
            for (int ry = 0; ry <= nyElement; ry++)
            {
                IList<IPoint3D> contactPointsOuter = new List<IPoint3D>(nelements);
                contactPoints.Add(contactPointsOuter);

                // points must be internal contact because the surfaces are eventually detected using old surface algorithm.
                IList<IPoint3D> localInternalContactPoints = new List<IPoint3D>(nelements);
                // One list per ring is appended in ring order, so index 0 is the hole edge;
                // AddSimpleContactElements relies on that order.
                internalContactPoints.Add(localInternalContactPoints);

                // outer rad
                for (int i = 0; i < nelements; i++)
                {
                    var ralfa = (i * alfa);
                    var px = (ri + (ry * dry)) * Math.Cos(ralfa);
                    var py = (ri + (ry * dry)) * Math.Sin(ralfa);
                    var lPoint = new Point3D(px, py, 0);
                    // CreateSlott changes lPoint in place, so both the global node and the local
                    // copy kept in lokalPoints carry the stretched shape.
                    this.CreateSlott(slottedHoleProperties, lPoint, 1 + (dslotdy * ry));

                    var gpte = local_lcsb.TransformToGCS(lPoint);
                    this.AddNodeGenerated(gpte, analysisModel.Nodes, localInternalContactPoints);
                    contactPointsOuter.Add(gpte);
                    // The map is keyed by the Id the point carries after AddNodeGenerated, and a
                    // repeated Id makes Add throw. SetArea reads the local coordinates back
                    // through these ids.
                    lokalPoints.Add((gpte as Point3D).Id, lPoint);
                }
            }

            // The last ring always exists, because at least two rings are built.
            lastContactPointsInner.AddRange(contactPoints.LastOrDefault());

            // generate element connectivity
            var nfirstElemId = 1;
            // New element ids continue from the last element's ID plus one, or start at 1 for an
            // empty list. This expects the last element in the list to hold the highest ID.
            if (analysisModel.FemElements2D.Any())
            {
                nfirstElemId = analysisModel.FemElements2D.Last().ID + 1;
            }

            // Each element is also listed under its plate's UniqueId, with the list created the
            // first time the plate is seen.
            if (!analysisModel.MapStructuralElem2D.TryGetValue(plate.UniqueId, out var listStructElem2D))
            {
                listStructElem2D = new List<IFemElement2D>();
                analysisModel.MapStructuralElem2D.Add(plate.UniqueId, listStructElem2D);
            }

            // Each pair of adjacent rings gets nelements quads: nelements − 1 from the inner loop
            // plus one closing quad. The total is nyElement × nelements, for example 2 × 23 = 46.
            for (int i = 0; i < contactPoints.Count - 1; i++)
            {
                IList<IPoint3D> iContactPoints = contactPoints[i];
                IList<IPoint3D> iContactPointsN = contactPoints[i + 1];
                for (int j = 0; j < nelements - 1; j++)
                {
                    var element = new FemElement2D();
                    // The node order is inner j, outer j, outer j + 1, inner j + 1. The angle
                    // grows counterclockwise, so this winding is counterclockwise in the hole
                    // plane and SetArea yields a positive area.
                    element.IdNode0 = iContactPoints[j].Id;
                    element.IdNode1 = iContactPointsN[j].Id;
                    element.IdNode2 = iContactPointsN[j + 1].Id;
                    element.IdNode3 = iContactPoints[j + 1].Id;
                    element.IsQuad4 = true;
                    element.ID = nfirstElemId++;
                    element.IdPshell = plate.UniqueId;
                    this.SetArea(element, lokalPoints);
                    analysisModel.FemElements2D.Add(element);
                    listStructElem2D.Add(element);
                }

                // The closing quad joins the last angular index back to index 0 to close the ring.
                var jlast = nelements - 1;
                {
                    var element = new FemElement2D();
                    element.IdNode0 = iContactPoints[jlast].Id;
                    element.IdNode1 = iContactPointsN[jlast].Id;
                    element.IdNode2 = iContactPointsN[0].Id;
                    element.IdNode3 = iContactPoints[0].Id;
                    element.IsQuad4 = true;
                    element.ID = nfirstElemId++;
                    element.IdPshell = plate.UniqueId;
                    this.SetArea(element, lokalPoints);
                    analysisModel.FemElements2D.Add(element);
                    listStructElem2D.Add(element);
                }
            }
        }

        /// <summary>
        /// Create slotted hole effect (new points outside of the mesh will be added).
        /// </summary>
        /// <param name="slottedHoleProperties">slook of the hole.</param>
        /// <param name="gpte">Shear point.</param>
        /// <param name="extFactor">External miltiple factor - external hole radius [1] to inner radius [extFactor].</param>
        private void CreateSlott(ISlottedHoleProperties slottedHoleProperties, IPoint3D gpte, double extFactor)
        {
            // The shape changes only when SizeFactor exceeds 1. X is scaled in place and Y is
            // untouched, stretching the circle along local X: (r, 0) with SizeFactor 2 and
            // extFactor 1 becomes (2r, 0).
            if (slottedHoleProperties != null && slottedHoleProperties.SizeFactor > 1)
            {
                gpte.X *= slottedHoleProperties.SizeFactor * extFactor;
            }
        }

        private void SetArea(IFemElement2D elem, IDictionary<int, IPoint3D> locPoints)
        {
            // Each lookup throws if a node of the element has no local point recorded.
            var p1 = locPoints[elem.IdNode0];
            var p2 = locPoints[elem.IdNode1];
            var p3 = locPoints[elem.IdNode2];
            var p4 = locPoints[elem.IdNode3];

            // This is the shoelace formula on the hole-plane coordinates, with Z ignored. A unit
            // square listed counterclockwise gives 0.5 × 2 = 1; clockwise order would give −1.
            elem.Area = 0.5 * (p1.X * (p2.Y - p4.Y) + p2.X * (p3.Y - p1.Y) + p3.X * (p4.Y - p2.Y) + p4.X * (p1.Y - p3.Y));
        }

        /// <summary>
        /// For a slotted hole, creates a separate node at the bolt node's position, gives it an LCS
        /// and ties it to the bolt node by an RBE3, then returns the new node's id. For any other
        /// hole it returns the bolt node's own id.
        /// </summary>
        private int ReconnectSlottedProperty(IAnalysisModel analysisModel, IConnector connector, Node boltNodePlate0, IPlate plate)
        {
            var slottedHoleByPlateId = connector.GetSlottedHoleByPlateId(plate.UniqueId);
            if (slottedHoleByPlateId.IsSlottedHole())
            {
                // The new node is built from a copy of the bolt node's coordinates.
                var analysisNode = this.AddAnalysisNode(new Point3D(boltNodePlate0), analysisModel);

                // the component number and lcs on the grid node is not set in drawing. Let's modify the
                // analysisNode as here
                this.SetBoltNodeLCS(analysisModel, analysisNode, plate, connector);

                // additional rbe3 is required to connect the dislocated mesh node to surface pressure
                // and the local component numbers
                IRbe3 rbe3 = new Rbe3();
                analysisModel.Rbes3.Add(rbe3);
                // RBE3 ids come from the same counter as the CGaps.
                rbe3.ID = this.lastElemen1DId++;
                rbe3.GridNode = analysisNode.Id;
                // The component string leaves out component 1. Together with ShearContactXfree,
                // this lets the two coincident nodes move apart along the slot.
                rbe3.ComponentNumbers = "23456";
                rbe3.AddWeight(boltNodePlate0.Id, 1);
                rbe3.ShearContact = true;

                // the grid and the plate nodes may be dislocated and must be allowed to slide in the X direction
                (rbe3 as Rbe3).ShearContactXfree = true;
                return analysisNode.Id;
            }

            return boltNodePlate0.Id;
        }

        /// <summary>
        /// Set the local coordinate system of the bolt node.
        /// </summary>
        /// <param name="analysisModel">Analysis model.</param>
        /// <param name="node">Node.</param>
        /// <param name="plate">Plate.</param>
        /// <param name="connector">Connector.</param>
        private void SetBoltNodeLCS(IAnalysisModel analysisModel, Node node, IPlate plate, IConnector connector)
        {
            // The plate LCS is copied, then rotated by the slot angle for slotted holes so the
            // node's local X follows the slot.
            var lcsb = new Matrix44(plate.LCS);
            var slottedHoleProperties = connector.GetSlottedHoleByPlateId(plate.UniqueId);
            if (slottedHoleProperties.IsSlottedHole())
            {
                lcsb.Rotate(slottedHoleProperties.Angle, lcsb.AxisZ);
            }

            // Only nodes with a negative McID get a coordinate system. Nodes that already have one
            // are left unchanged, so repeated calls add nothing.
            if (node.McID < 0)
            {
                // fasteners located in holes around the plate are meshed with additionl note. Create and LCS for it too
                var origin = lcsb.Origin;
                lcsb.Origin = node;

                // Unit points on local Z and local X give the three points a Cord2R needs: the
                // origin, a point on Z and a point in the XZ plane.
                var lcsZ = new Point3D(0, 0, 1);
                var lcsZX = new Point3D(1, 0, 0);
                lcsZ = lcsb.TransformToGCS(lcsZ);
                lcsZX = lcsb.TransformToGCS(lcsZX);

                ICord2R cord2R = new Cord2R();
                cord2R.PointOrigin = node;
                cord2R.PointZ = lcsZ;
                cord2R.PointZX = lcsZX;
                // The counter is advanced for each new coordinate system.
                cord2R.ID = this.lastCord2RId++;

                node.McID = cord2R.ID;

                analysisModel.Cord2Rs.Add(cord2R);
                // The stored matrix has its plate origin restored, not the node position. The
                // first LCS stored for a node id is kept.
                lcsb.Origin = origin;

                if (!this.nodeLcss.ContainsKey(node.Id))
                {
                    this.nodeLcss.Add(node.Id, lcsb);
                }
            }
        }

        /// <summary>
        /// Builds the gap elements for one connector on one plate. Centre gaps link centerPointId
        /// to every hole-edge node, and radial gaps link nodes at the same angle on neighbouring
        /// rings. A null map means no nets were built, and nothing is added.
        /// </summary>
        private void AddSimpleContactElements(IAnalysisModel analysisModel, int connectorId, int centerPointId, IPlate plate, IDictionary<int, IDictionary<IPlate, IList<IList<IPoint3D>>>> internalContactPoints)
        {
            // Sure Method AddBoreHolesShearGapNets was already executed
            if (internalContactPoints != null)
            {
                // sigma k, gap
                var ult = AnalysisModelCreatorOperations.GetMaterialFu(plate.Material, plate.Thickness);
                // With fu/fy = 510/355, beta0 = 2.873 and kGap = 18.5 · 2.873 − 31 ≈ 22.15. With
                // fu = fy, beta0 = 2 and kGap = 6; kGap reaches zero at fu/fy = 31/37 ≈ 0.84.
                var plateFy = AnalysisModelCreatorOperations.GetMaterialFy(plate.Material, plate.Thickness);
                var beta0 = 2 * (ult / plateFy);
                var kGap = (18.5 * beta0) - 31;

                // The normal stiffness is π · t · E / 4, from the plate thickness and the
                // material's E.
                var kNormal = (Math.PI * plate.Thickness * plate.Material.E) / 4;

                // The shear stiffness is kGap · t · fy.
                var kShear = kGap * plate.Thickness * plateFy;
                IPGap normalGap = new PGap();
                // Both gap properties are added on every call, even when no rings exist for this
                // connector and plate.
                normalGap.ID = this.lastPropertyId++;

                normalGap.KC = kNormal;

                // stiffess until plates collide
                // Min stiffness before contacts are created - between 0.0001 - 0.0002
                normalGap.RO = 0.0001;
                analysisModel.PGaps.Add(normalGap);

                IPGap shearGap = new PGap();
                shearGap.ID = this.lastPropertyId++;

                shearGap.KC = kShear;
                shearGap.RO = 0.0001;
                analysisModel.PGaps.Add(shearGap);

                // If either the connector or the plate is missing from the map, only the two
                // properties remain.
                if (internalContactPoints.TryGetValue(connectorId, out var contactPointsAllSteelParts))
                {
                    if (contactPointsAllSteelParts.TryGetValue(plate, out var contactPointsSinglePart))
                    {
                        if (contactPointsSinglePart.Count >= 1)
                        {
                            // first - face from 3D model to close gap
                            var contactPointsA = contactPointsSinglePart[0];
                            // One centre gap is added per node of ring 0, the hole edge, from the
                            // centre node, using the normal property.
                            for (int i = 0; i < contactPointsA.Count; i++)
                            {
                                var plateANodeId = contactPointsA[i].Id;
                                var centerGap = new CGap();
                                centerGap.ID = this.lastElemen1DId++;
                                centerGap.IdBeginNode = centerPointId;
                                centerGap.IdEndNode = plateANodeId;
                                centerGap.IdPhysicalType1D = normalGap.ID;
                                analysisModel.CGaps.Add(centerGap);
                            }

                            // 25.3.2021, new gaps, which reflect the hole deformation
                            for (int y = 0; y < contactPointsSinglePart.Count - 1; y++)
                            {
                                // Rings are linked pairwise at equal indices, and ring y + 1 is
                                // read by ring y's count, so rings of equal length are expected.
                                // With 23 nodes and 3 rings this adds 46 shear gaps after the 23
                                // centre gaps.
                                var contactPointsByY0 = contactPointsSinglePart[y];
                                var contactPointsByY1 = contactPointsSinglePart[y + 1];
                                for (int i = 0; i < contactPointsByY0.Count; i++)
                                {
                                    var id0 = contactPointsByY0[i].Id;
                                    var id1 = contactPointsByY1[i].Id;

                                    var gap = new CGap();
                                    gap.ID = this.lastElemen1DId++;
                                    gap.IdBeginNode = id0;
                                    gap.IdEndNode = id1;
                                    gap.IdPhysicalType1D = shearGap.ID;
                                    analysisModel.CGaps.Add(gap);
                                }
                            }
                        }
                    }
                }
            }
        }

        public void AddSpc(IAnalysisModel analysisModel)
        {
            // Each node set becomes a separate set of constraints, all with id 1: two calls pass 1
            // and the others hard-code it. A node present in two sets gets two constraint entries.
            ConnectSpcFullFix(this.supportedPointsFullFix, analysisModel, 1);
            this.ConnectSpcFreeX(this.supportedPointsFreeX, analysisModel);
            ConnectSpcFreeZ(this.supportedPointsFreeZ, analysisModel, 1);
            this.ConnectSpcFixRxRyRz(this.supportedPointsFixRxRyRz, analysisModel);
            this.ConnectSpcFixZRxRy(this.supportedPointsFixZRxRy, analysisModel);
            this.ConnectSpcFixYRxRz(this.supportedPointsFixYRxRz, analysisModel);
        }

        /// <summary>
        /// Fixes directions 0, 3, 4 and 5 and leaves 1 and 2 free. Unlike most of its siblings, it
        /// uses the given subCaseId.
        /// </summary>
        private void ConnectSpcBucklingFixXRxRyRz(HashSet<Node> nodes, IAnalysisModel analysisModel, int subCaseId)
        {
            foreach (var node in nodes)
            {
                SinglePointConstraint spc = new SinglePointConstraint();
                // Each node gets a fresh constraint freed in every direction, so only the
                // directions set next are held.
                spc.FreeAll();
                spc.ID = subCaseId;
                spc.IdNode = node.Id;
                spc.SetConstraintInDirrection(0);
                spc.SetConstraintInDirrection(3);
                spc.SetConstraintInDirrection(4);
                spc.SetConstraintInDirrection(5);
                analysisModel.SinglePointsConstraint.Add(spc);
            }
        }

        /// <summary>
        /// Fixes directions 2, 3 and 4; directions 0, 1 and 5 stay free.
        /// </summary>
        private void ConnectSpcFixZRxRy(HashSet<Node> nodes, IAnalysisModel analysisModel)
        {
            foreach (var node in nodes)
            {
                SinglePointConstraint spc = new SinglePointConstraint();
                spc.FreeAll();
                spc.ID = 1;
                spc.IdNode = node.Id;
                spc.SetConstraintInDirrection(2);
                spc.SetConstraintInDirrection(3);
                spc.SetConstraintInDirrection(4);
                analysisModel.SinglePointsConstraint.Add(spc);
            }
        }

        /// <summary>
        /// Fixes directions 1, 3 and 5; directions 0, 2 and 4 stay free.
        /// </summary>
        private void ConnectSpcFixYRxRz(HashSet<Node> nodes, IAnalysisModel analysisModel)
        {
            foreach (var node in nodes)
            {
                SinglePointConstraint spc = new SinglePointConstraint();
                spc.FreeAll();
                spc.ID = 1;
                spc.IdNode = node.Id;
                spc.SetConstraintInDirrection(1);
                spc.SetConstraintInDirrection(3);
                spc.SetConstraintInDirrection(5);
                analysisModel.SinglePointsConstraint.Add(spc);
            }
        }

        /// <summary>
        /// Fixes directions 1 to 5, leaving only direction 0 free.
        /// </summary>
        private void ConnectSpcFreeX(HashSet<Node> nodes, IAnalysisModel analysisModel)
        {
            foreach (var node in nodes)
            {
                SinglePointConstraint spc = new SinglePointConstraint();
                spc.FreeAll();
                spc.ID = 1;
                spc.IdNode = node.Id;
                spc.SetConstraintInDirrection(1);
                spc.SetConstraintInDirrection(2);
                spc.SetConstraintInDirrection(3);
                spc.SetConstraintInDirrection(4);
                spc.SetConstraintInDirrection(5);
                analysisModel.SinglePointsConstraint.Add(spc);
            }
        }

        /// <summary>
        /// Fixes directions 0, 1, 3, 4 and 5, leaving only direction 2 free. Being public and
        /// static, it can be called without an instance and with any subcase id.
        /// </summary>
        public static void ConnectSpcFreeZ(HashSet<Node> nodes, IAnalysisModel analysisModel, int subCaseId)
        {
            foreach (var node in nodes)
            {
                SinglePointConstraint spc = new SinglePointConstraint();
                spc.FreeAll();
                spc.ID = subCaseId;
                spc.IdNode = node.Id;
                spc.SetConstraintInDirrection(0);
                spc.SetConstraintInDirrection(1);
                spc.SetConstraintInDirrection(3);
                spc.SetConstraintInDirrection(4);
                spc.SetConstraintInDirrection(5);
                analysisModel.SinglePointsConstraint.Add(spc);
            }
        }

        /// <summary>
        /// Fixes directions 3, 4 and 5, leaving 0, 1 and 2 free.
        /// </summary>
        private void ConnectSpcFixRxRyRz(HashSet<Node> nodes, IAnalysisModel analysisModel)
        {
            foreach (var node in nodes)
            {
                SinglePointConstraint spc = new SinglePointConstraint();
                spc.FreeAll();
                spc.ID = 1;
                spc.IdNode = node.Id;
                spc.SetConstraintInDirrection(3);
                spc.SetConstraintInDirrection(4);
                spc.SetConstraintInDirrection(5);
                analysisModel.SinglePointsConstraint.Add(spc);
            }
        }
    }
}
