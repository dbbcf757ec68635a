/*
 * Builds the arc-plate links and the plastic weld elements of a connection's finite-element
 * analysis model. For a point on a plate, NextArcPlates and PrevArcPlates collect the BeamArc
 * plates next to it in an ordered plate list, ProjectionGeometry flattens their outlines onto the
 * plate's plane, and TryGetArcSegment or TryGetNeighb picks the one that contains or lies nearest
 * the point. LinkArcs then spreads a unit load over that plate's mesh and ties the point to the
 * loaded nodes. SetPlasticWeldsEccentricity shifts one-sided weld elements and stores each shift
 * in mappedTranslationWelds, which ResSetPlasticWeldsEccentricity later subtracts. The rod path
 * generates weld quads between a rod and its plate and links them to the plate edge and rod nodes.
 */
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// tries to get Segment Area having intersection with arc plates
        /// </summary>
        /// <param name="nextArcPlates"></param>
        /// <param name="plateArea"></param>
        /// <param name="segPoint"></param>
        /// <param name="arcPlate"></param>
        /// <param name="segPointNeigb"></param>
        /// <returns></returns>
        private bool TryGetNeighb(
            IList<IPlate> nextArcPlates,
            IPlate plateArea,
            IPoint3D segPoint,
            out IPlate arcPlate,
            out IPoint3D segPointNeigb)
        {
            // Both outputs start null and keep the best candidate seen so far, so on a false
            // return they may still hold the nearest foot found, even though it was too far away.
            segPointNeigb = null;
            arcPlate = null;

            // A match must lie closer than twice the area plate's thickness, and lastDist starts
            // at 10, so only feet closer than 10 model units are recorded at all. Example:
            // thickness 0.01 gives tolerance 0.02, so a foot 0.015 away is accepted and one 0.03
            // away is rejected.
            double tolerance = plateArea.Thickness * 2;
            double lastDist = 10d;

            foreach (IPlate arcPlateNext in nextArcPlates)
            {
                // Each candidate outline is flattened onto the area plate's plane first, so
                // distances are measured in that plane rather than across the arc's curvature.
                IPolyLine3D projectedArcGeom = this.ProjectionGeometry(arcPlateNext, plateArea);
                IPoint3D segPointNeigbTmp = null;

                foreach (ISegment3D segTmp in projectedArcGeom.Segments)
                {
                    double perpendicularParam = 0;

                    // Every segment of the projected outline is tried; a foot counts only where
                    // both GeomOperation calls succeed, and only a strictly smaller distance
                    // replaces the best, so on ties the earlier plate and segment are kept.
                    if (GeomOperation.GetPerpendicuralPoint(segTmp, segPoint, ref perpendicularParam))
                    {
                        if (GeomOperation.GetPointOnSegment(segTmp, perpendicularParam, ref segPointNeigbTmp))
                        {
                            double dist = GeomOperation.Distance(segPoint, segPointNeigbTmp);
                            if (lastDist > dist)
                            {
                                lastDist = dist;
                                segPointNeigb = segPointNeigbTmp;
                                arcPlate = arcPlateNext;
                            }
                        }
                    }
                }
            }

            // Success needs the nearest foot over all arc plates to be within tolerance; an empty
            // nextArcPlates list leaves both outputs null and returns false.
            if (lastDist < tolerance && segPointNeigb != null && arcPlate != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates Linking at arc plate on segPoint coordinates
        /// </summary>
        /// <param name="arcPlate"></param>
        /// <param name="segPoint"></param>
        /// <param name="lcs"></param>
        /// <param name="linkType"></param>
        /// <param name="analysisModel"></param>
        private void LinkArcs(IPlate arcPlate, IPoint3D segPoint, IMatrix44 lcs, LinkArcSegnent.LinkTypeEnum linkType, IAnalysisModel analysisModel)
        {
            IList<IFemElement2D> elementsTmp = null;
            // Only plates already meshed into MapStructuralElem2D can be linked; for any other
            // plate the method does nothing.
            if (analysisModel.MapStructuralElem2D.TryGetValue(arcPlate.UniqueId, out elementsTmp))
            {
                // The arc plate's mesh nodes are moved into lcs so the load distribution below
                // works in the same local system as the point converted on the next line.
                IList<IPoint3D> arcNodesTmp = this.GetRegionNodes(analysisModel, elementsTmp);
                IList<IPoint3D> arcNodesTmpTransformed = this.CreateTransformedNodesForRegion(arcNodesTmp, lcs); ;
                IPoint3D point = lcs.TransformToLCS(segPoint);
                WelmeVan.AnalysisFreeLoad fLoad = new WelmeVan.AnalysisFreeLoad(arcNodesTmpTransformed, elementsTmp, 2);

                if (fLoad.GetErrNum() == 0)
                {
                    // The load has magnitude 1, so the returned nodal forces are the shares of the
                    // point on each mesh node, which the constraint below uses as weights to tie
                    // segPoint to those nodes.
                    double fValue = 1;
                    fLoad.AddPointLoad(point, fValue, 2);
                    IList<ForceInNode> nodalLoads = fLoad.GetAnalysedLoad(2, 0.001);

                    // A non-zero error number or an empty load list skips linking, but the
                    // instance is still released below in every case.
                    if (nodalLoads.Count > 0)
                    {
                        // Rigid links use the rigid constraint variant and every other link type
                        // the weld variant; only when creation succeeds is segPoint recorded as a
                        // dependent point together with its dependencies on the loaded nodes.
                        if (linkType == LinkArcSegnent.LinkTypeEnum.rigidLink)
                        {
                            if (this.CreateRbe3Refg123456_Refc123_1nodeRefc123456(segPoint, nodalLoads, analysisModel))
                            {
                                this.drivedPoints.Add(segPoint.Id);
                                this.SetDependencies(segPoint.Id, nodalLoads);
                            }
                        }
                        else
                        {
                            if (this.CreateWeldRBE3(segPoint, nodalLoads, analysisModel))
                            {
                                this.drivedPoints.Add(segPoint.Id);
                                this.SetDependencies(segPoint.Id, nodalLoads);
                            }
                        }
                    }
                }

                //release memory after fLoad.AddPointLoad(point, fValue, 2);
                fLoad.ReleaseMem();
            }
        }

        /// <summary>
        /// Creates Linking at arc plate on segPoint coordinates
        /// </summary>
        /// <param name="arcPlate"></param>
        /// <param name="segPoint"></param>
        /// <param name="lcs"></param>
        /// <param name="linkType"></param>
        /// <param name="analysisModel"></param>
        private void LinkArcs(IPlate arcPlate, IPoint3D segPoint, IPoint3D segPointNeighb, IMatrix44 lcs, LinkArcSegnent.LinkTypeEnum linkType, IAnalysisModel analysisModel)
        {
            IList<IFemElement2D> elementsTmp = null;
            if (analysisModel.MapStructuralElem2D.TryGetValue(arcPlate.UniqueId, out elementsTmp))
            {
                IList<IPoint3D> arcNodesTmp = this.GetRegionNodes(analysisModel, elementsTmp);
                IList<IPoint3D> arcNodesTmpTransformed = this.CreateTransformedNodesForRegion(arcNodesTmp, lcs); ;
                // Unlike the other overload, the unit load is placed at the neighbouring point
                // found on the arc outline, while the constraint is still created at segPoint,
                // bridging the gap between the two points.
                IPoint3D point = lcs.TransformToLCS(segPointNeighb);
                WelmeVan.AnalysisFreeLoad fLoad = new WelmeVan.AnalysisFreeLoad(arcNodesTmpTransformed, elementsTmp, 2);

                if (fLoad.GetErrNum() == 0)
                {
                    double fValue = 1;
                    fLoad.AddPointLoad(point, fValue, 2);
                    IList<ForceInNode> nodalLoads = fLoad.GetAnalysedLoad(2, 0.001);

                    if (nodalLoads.Count > 0)
                    {
                        if (linkType == LinkArcSegnent.LinkTypeEnum.rigidLink)
                        {
                            if (this.CreateRbe3Refg123456_Refc123_1nodeRefc123456(segPoint, nodalLoads, analysisModel))
                            {
                                this.drivedPoints.Add(segPoint.Id);
                                this.SetDependencies(segPoint.Id, nodalLoads);
                            }
                        }
                        else
                        {
                            if (this.CreateWeldRBE3(segPoint, nodalLoads, analysisModel))
                            {
                                this.drivedPoints.Add(segPoint.Id);
                                this.SetDependencies(segPoint.Id, nodalLoads);
                            }
                        }
                    }
                }

                //release memory after fLoad.AddPointLoad(point, fValue, 2);
                fLoad.ReleaseMem();
            }
        }

        /// <summary>
        /// Try to get Segment Area containing the secPoint
        /// </summary>
        /// <param name="nextArcPlates"></param>
        /// <param name="plateArea"></param>
        /// <param name="segPoint"></param>
        /// <param name="arcPlate"></param>
        /// <returns></returns>
        private bool TryGetArcSegment(IList<IPlate> nextArcPlates, IPlate plateArea, IPoint3D segPoint, out IPlate arcPlate)
        {
            foreach (IPlate arcPlateTmp in nextArcPlates)
            {
                // Each arc outline is projected onto the area plate's plane and tested with a
                // 0.0001 tolerance; the first plate in list order whose outline holds the point
                // inside, on a border node or on a border curve is returned, so list order decides
                // overlaps.
                IntersectionResults results = GeomOperation.IsPointOn(ProjectionGeometry(arcPlateTmp, plateArea), segPoint, 0.0001, 0.0001, false);

                if (results == IntersectionResults.Inside ||
                    results == IntersectionResults.OnBorderNode ||
                    results == IntersectionResults.OnBorderCurve)
                {
                    arcPlate = arcPlateTmp;
                    return true;
                }
            }

            arcPlate = null;
            return false;
        }

        /// <summary>
        /// Returns Weds Area polygon projected onto area segment plane (2D)
        /// </summary>
        /// <param name="plate"></param>
        /// <param name="plateArea"></param>
        /// <returns></returns>
        private IPolyLine3D ProjectionGeometry(IPlate plate, IPlate plateArea)
        {
            // The outline is wrapped in a new polyline whose points are rewritten in place below.
            IPolyLine3D arcPoly = new PolyLine3D(plate.Geometry.Outline);

            // transform poln into area lcs
            foreach (var point in GeomOperation.GetPolylinePoints(arcPoly))
            {
                // Each point goes into the area plate's LCS, loses its local Z and returns to
                // global coordinates, projecting it along the plate's local Z axis; e.g. local
                // (0.1, 0.2, 0.05) becomes (0.1, 0.2, 0) before the transform back.
                var ptTran = plateArea.LCS.TransformToLCS(point);
                ptTran.Z = 0;

                // back into GCS
                var ptTranBack = plateArea.LCS.TransformToGCS(ptTran);
                point.X = ptTranBack.X;
                point.Y = ptTranBack.Y;
                point.Z = ptTranBack.Z;
            }

            return arcPoly;
        }

        /// <summary>
        /// Gets list of plates that intersect with arc radii
        /// </summary>
        /// <param name="uncoiledPlates"></param>
        /// <param name="plateArea"></param>
        /// <returns></returns>
        private IList<IPlate> NextArcPlates(IList<IPlate> uncoiledPlates, IPlate plateArea)
        {
            IList<IPlate> nextArcPlates = new List<IPlate>();
            // Arc plates are not treated as area plates here, so a BeamArc plateArea yields an
            // empty list; a plateArea missing from the list also yields an empty list.
            if (plateArea.PartType == PartType.BeamArc)
                return nextArcPlates;
            if (uncoiledPlates.Any())
            {
                int plateAreaIndex = uncoiledPlates.IndexOf(plateArea);

                if (plateAreaIndex >= 0)
                {
                    bool goToNextPlate = true;
                    // Walks forward from plateArea collecting consecutive BeamArc plates and stops
                    // at the first other part type; the count guard bounds the loop. Example:
                    // [area, arc1, arc2, plateB] gives [arc1, arc2].
                    while (goToNextPlate && nextArcPlates.Count < uncoiledPlates.Count)
                    {
                        plateAreaIndex++;
                        // Past the end the index is set to -1, so the next increment wraps to 0;
                        // since plateArea is not an arc, the walk stops at the latest on reaching
                        // it again. Example: [arc0, plateB, area] gives [arc0].
                        if (plateAreaIndex < uncoiledPlates.Count)
                        {
                            IPlate uncPlate = uncoiledPlates[plateAreaIndex];
                            if (uncPlate.PartType == PartType.BeamArc)
                                nextArcPlates.Add(uncPlate);
                            else
                                goToNextPlate = false;
                        }
                        else
                            plateAreaIndex = -1;
                    }
                }
            }

            return nextArcPlates;
        }

        /// <summary>
        /// PreviousArcPlates includes index PlateAreaIndex
        /// </summary>
        /// <param name="uncoiledPlates"></param>
        /// <param name="plateArea"></param>
        /// <returns the arc plates precedeing the plate area that is being processed></returns>
        private IList<IPlate> PrevArcPlates(IList<IPlate> uncoiledPlates, IPlate plateArea)
        {
            IList<IPlate> nextArcPlates = new List<IPlate>();

            if (plateArea.PartType == PartType.BeamArc)
                return nextArcPlates;

            if (uncoiledPlates.Any())
            {
                int plateAreaIndex = uncoiledPlates.IndexOf(plateArea);

                if (plateAreaIndex >= 0)
                {
                    bool goToNextPlate = true;
                    // Mirrors NextArcPlates walking backwards, so the result is ordered nearest
                    // first; at index 0 the index jumps to Count so the next decrement lands on
                    // the last plate. Example: [arc0, arc1, area] gives [arc1, arc0].
                    while (goToNextPlate && nextArcPlates.Count < uncoiledPlates.Count)
                    {
                        if (plateAreaIndex > 0)
                        {
                            plateAreaIndex--;
                            IPlate uncPlate = uncoiledPlates[plateAreaIndex];
                            if (uncPlate.PartType == PartType.BeamArc)
                                nextArcPlates.Add(uncPlate);
                            else
                                goToNextPlate = false;
                        }
                        else
                            plateAreaIndex = uncoiledPlates.Count;
                    }
                }
            }

            return nextArcPlates;
        }

        //--------------Plastic weld element start------------------------------------------------

        /// <summary>
        /// Zeccentricity of weld elements
        /// </summary>
        /// <param name="analysisModel"></param>
        public void ResSetPlasticWeldsEccentricity(IAnalysisModel analysisModel)
        {
            // Uses the translations stored by the latest SetPlasticWeldsEccentricity call on this
            // instance.
            this.ResSetPlasticWeldsEccentricity(analysisModel, this.mappedTranslationWelds);
        }

        /// <summary>
        /// Undoes the eccentricity shift by subtracting each stored vector from every node of the
        /// weld elements mapped under the same key. Nothing happens when plastic weld elements are
        /// disabled or the map is null, and keys without weld elements are skipped; each call
        /// subtracts again, so two calls move the nodes twice.
        /// </summary>
        public void ResSetPlasticWeldsEccentricity(IAnalysisModel analysisModel, IDictionary<int, Vector3D> mappedTranslations)
        {
            if (analysisModel.MeshSetupData.ApplyPlasticWeldElements)
            {
                if (mappedTranslations != null)
                {
                    foreach (var item in mappedTranslations)
                    {
                        IList<IFemElement2D> weldElements = null;
                        if (analysisModel.MapWeldElements.TryGetValue(item.Key, out weldElements))
                        {
                            Vector3D translation = item.Value;
                            IList<IPoint3D> nodes = AnalysisModelOperation.MemberNodes(weldElements, analysisModel);
                            for (int i = 0; i < nodes.Count; i++)
                            {
                                IPoint3D node = nodes[i];
                                node.X = node.X - translation.DirectionX;
                                node.Y = node.Y - translation.DirectionY;
                                node.Z = node.Z - translation.DirectionZ;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies this instance's stored translations into the caller's dictionary, which can then
        /// be passed to the ResSetPlasticWeldsEccentricity overload that takes a map; the
        /// dictionary Add rejects a key that is already present.
        /// </summary>
        public void JoinMappedTranslations(IDictionary<int, Vector3D> mappedTranslations)
        {
            foreach (var item in this.mappedTranslationWelds)
            {
                mappedTranslations.Add(item);
            }
        }

        public void SetPlasticWeldsEccentricity(IConnectionModel connectionModel, IAnalysisModel analysisModel)
        {
            if (analysisModel.MeshSetupData.ApplyPlasticWeldElements)
            {
                // The map is replaced on every call, so only the shifts made by the latest call
                // can be undone later.
                this.mappedTranslationWelds = new Dictionary<int, Vector3D>();
                foreach (var weldTmp in connectionModel.Welds)
                {
                    if (weldTmp.Value != null)
                    {
                        IWeld wld = weldTmp.Value;
                        // Only one-sided fillet and one-sided partial-penetration welds get an
                        // eccentricity; both connected parts are read as plates, and welds for
                        // which RodWelded holds are skipped before any LCS is read.
                        if (wld.WeldType.IsOneSideFillet() || wld.WeldType.IsOneSidePJP())
                        {
                            var plW1 = wld.ConnectedParts[0] as IPlate;
                            var plW2 = wld.ConnectedParts[1] as IPlate;

                            //Check rod weld - skip
                            if (RodWelded(wld))
                                continue;

                            var lcs2 = plW2.LCS;
                            var lcs1 = plW1.LCS;
                            // Collinear Z axes mean the two plates are parallel, and such welds
                            // are left unshifted.
                            if (GeomOperation.IsCollinear(lcs2.AxisZ, lcs1.AxisZ, 0.0001))
                                continue;

                            bool hasRearWeld = wld.WeldType.IsRear();
                            double weldEccFactor = analysisModel.MeshSetupData.WeldEccFactor;
                            // The key depends on the weld and on whether it is a rear weld; it
                            // must match the key under which the weld elements were stored, and
                            // the same key stores the translation.
                            int plateTmpId = AnalysisModelCreatorOperations.GetProperWeldPlateId(wld, hasRearWeld);

                            IList<IFemElement2D> weldElements = null;
                            if (analysisModel.MapWeldElements.TryGetValue(plateTmpId, out weldElements))
                            {
                                IList<IPoint3D> nodes = AnalysisModelOperation.MemberNodes(weldElements, analysisModel);
                                // The offset is measured in the second plate's LCS, and the same
                                // vector is added to every node, moving the weld elements as one
                                // body; Dictionary Add throws if two welds resolve to the same
                                // key.
                                Vector3D gccTranlation = this.GetWeldEccTranlation(plW2.LCS, nodes, weldEccFactor);
                                this.mappedTranslationWelds.Add(plateTmpId, gccTranlation);

                                for (int i = 0; i < nodes.Count; i++)
                                {
                                    IPoint3D node = nodes[i];
                                    node.X = node.X + gccTranlation.DirectionX;
                                    node.Y = node.Y + gccTranlation.DirectionY;
                                    node.Z = node.Z + gccTranlation.DirectionZ;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Measures how far the weld element lies off the plate's Z = 0 plane and returns the shift
        /// toward it; only the first four nodes are averaged, and with fewer than four nodes a zero
        /// vector comes back.
        /// </summary>
        private Vector3D GetWeldEccTranlation(IMatrix44 plateLcs, IList<IPoint3D> weldNodes, double factor)
        {
            double factoredZDistance = 0;
            Vector3D globalTranslation = new Vector3D(0, 0, 0);
            if (weldNodes.Count >= 4)
            {
                // weld element in XY; in plate lcs (Z = 0)
                for (int i = 0; i < 4; i++)
                {
                    var node = plateLcs.TransformToLCS(weldNodes[i]);
                    factoredZDistance += node.Z;
                }

                factoredZDistance = factoredZDistance / 4.0;
                // factor sets how much of the offset is kept: the shift is (1 - factor) times the
                // mean local Z, negated. Example: mean Z 0.008 and factor 0.25 give 0.006, so the
                // local vector is (0, 0, -0.006); factor 1 gives no shift and factor 0 moves the
                // mean onto Z = 0.
                factoredZDistance = factoredZDistance * (1 - factor);
                var localTranslation = new Vector3D(0, 0, -factoredZDistance);
                // The local vector is converted to global components, which the caller adds to
                // each node's X, Y and Z.
                globalTranslation = plateLcs.TransformToGCS(localTranslation);
            }
            return globalTranslation;
        }

        private void AddWeldElementPlastic(IWeld wld, IList<int> drivedPoints, IAnalysisModel analysisModel)
        {
            // Butt welds are generated on both sides, and both calls share the same lists, so
            // nodes collected on the first side are seen by the second call; other welds are
            // generated once, on the side given by IsRear.
            if (wld.WeldType.HasFlag(WeldTypeCode.Butt))
            {
                IList<IList<Node>> rbeNodesBothSides = new List<IList<Node>>();
                IList<IList<Node>> rbeNodesEdgeBothSides = new List<IList<Node>>();

                this.AddWeldElementPlastic(wld, false, drivedPoints, analysisModel, rbeNodesBothSides, rbeNodesEdgeBothSides);
                this.AddWeldElementPlastic(wld, true, drivedPoints, analysisModel, rbeNodesBothSides, rbeNodesEdgeBothSides);
            }
            else
            {
                IList<IList<Node>> rbeNodes = new List<IList<Node>>();
                IList<IList<Node>> rbeNodesEdge = new List<IList<Node>>();

                bool referringSide = wld.WeldType.IsRear();
                this.AddWeldElementPlastic(wld, referringSide, drivedPoints, analysisModel, rbeNodes, rbeNodesEdge);
            }
        }

        private void AddWeldElementPlastic(
            IWeld wld,
            bool opositeSide,
            IList<int> drivedPoints,
            IAnalysisModel analysisModel,
            IList<IList<Node>> rbeNodes,
            IList<IList<Node>> rbeNodesEdge)
        {
            // Welds for which RodWelded holds take the rod path; all others take the plate path.
            if (RodWelded(wld))
            {
                this.AddWeldElementPlasticRod(wld, opositeSide, drivedPoints, analysisModel, rbeNodes, rbeNodesEdge);
                return;
            }

            this.AddWeldElementPlasticPlates(wld, opositeSide, drivedPoints, analysisModel, rbeNodes, rbeNodesEdge);
        }

        /// <summary>
        /// Generates plastic weld quads between a rod and its plate along the solid weld geometry
        /// and links them to edge, rod and plate nodes. Entry 0 of each shared list is created on
        /// first use and carries the collected nodes from the first side of a butt weld to the
        /// second.
        /// </summary>
        private void AddWeldElementPlasticRod(
           IWeld wld,
           bool opositeSide,
           IList<int> drivedPoints,
           IAnalysisModel analysisModel,
           IList<IList<Node>> rbeNodesTotal,
           IList<IList<Node>> rbeNodesEdgeTotal)
        {
            if (rbeNodesTotal.Any() == false)
            {
                IList<Node> rbeNodes = new List<Node>();
                rbeNodesTotal.Add(rbeNodes);
                IList<Node> rbeNodesEdge = new List<Node>();
                rbeNodesEdgeTotal.Add(rbeNodesEdge);
            }

            int femElementId = this.GetLasFemElem2DId(analysisModel);

            IList<IPoint3D> weldAreaSegnent1 = null;
            IList<IPoint3D> weldAreaSegnent2 = null;

            // These flags are true only while the shared lists are still empty, so edge nodes and
            // the links to the rod and plate are built on the first side only.
            bool rbe3Created = rbeNodesTotal[0].Any() == false;
            bool rbeEdgeCreated = rbeNodesEdgeTotal[0].Any() == false;

            SyneLin.Connections.Commands.WeldTools.GetSolidWeldGeometry(wld, opositeSide, out weldAreaSegnent1, out weldAreaSegnent2);

            // Without both solid weld segments, or without a rod and plate pair, nothing is
            // generated and the shared entries stay empty.
            if (weldAreaSegnent1 == null || weldAreaSegnent2 == null)
                return;

            //weld connected parts
            //---------------------
            IConnectedBeam connectedBeam = null;
            IPlate connectedPlate = null;
            if (AnalysisModelCreatorOperations.GetRODparts(wld, ref connectedBeam, ref connectedPlate) == false)
                return;

            //plates max elem sizes
            //---------------------
            double plateElemSize = 0.02;
            // Plates without a stored element size fall back to 0.02.
            if (platesElemSize.TryGetValue(connectedPlate.UniqueId, out plateElemSize) == false)
                plateElemSize = 0.02;

            //picking the rod LCS
            //---------------------
            IPoint3D rodLCSOriginOuter = null;
            IPoint3D rodLCSOriginInner = null;

            bool inTheCover = false;
            // The midpoint of each segment's two thickness points marks a weld end: rodLCSOrigin
            // from the first segment, rodLCSOriginOs from the second, and their distance is the
            // weld length.
            this.GetThicknessPoints(weldAreaSegnent1, inTheCover, out rodLCSOriginOuter, out rodLCSOriginInner);
            IPoint3D rodLCSOrigin = new Point3D(
                (rodLCSOriginOuter.X + rodLCSOriginInner.X) * 0.5,
                (rodLCSOriginOuter.Y + rodLCSOriginInner.Y) * 0.5,
                (rodLCSOriginOuter.Z + rodLCSOriginInner.Z) * 0.5);

            IPoint3D rodLCSOriginOpenSeg = null;
            IPoint3D rodLCSOriginCloseSeg = null;

            this.GetThicknessPoints(weldAreaSegnent2, inTheCover, out rodLCSOriginOpenSeg, out rodLCSOriginCloseSeg);

            IPoint3D rodLCSOriginOs = new Point3D(
                (rodLCSOriginOpenSeg.X + rodLCSOriginCloseSeg.X) * 0.5,
                (rodLCSOriginOpenSeg.Y + rodLCSOriginCloseSeg.Y) * 0.5,
                (rodLCSOriginOpenSeg.Z + rodLCSOriginCloseSeg.Z) * 0.5);

            IPoint3D lcsHeightPoint1 = null;
            IPoint3D lcsHeightPoint2 = null;
            IPoint3D lcsHeightPoint3 = null;
            AnalysisModelCreatorOperations.GetHeightPoints(weldAreaSegnent1, out lcsHeightPoint1, out lcsHeightPoint2, out lcsHeightPoint3);
            IPoint3D axisOrigin0 = new Point3D(
                (lcsHeightPoint1.X + lcsHeightPoint2.X) * 0.5,
                (lcsHeightPoint1.Y + lcsHeightPoint2.Y) * 0.5,
                (lcsHeightPoint1.Z + lcsHeightPoint2.Z) * 0.5);
            IPoint3D axisOrigin1 = new Point3D(
                (lcsHeightPoint1.X + lcsHeightPoint3.X) * 0.5,
                (lcsHeightPoint1.Y + lcsHeightPoint3.Y) * 0.5,
                (lcsHeightPoint1.Z + lcsHeightPoint3.Z) * 0.5);

            double lateralProjOs = wld.Size;
            double weldLength = GeomOperation.Distance(rodLCSOrigin, rodLCSOriginOs);
            // Very short welds are skipped: with weld size 0.005 a length of 0.0004 gives a ratio
            // of 0.08, not above 0.1, so no elements are made.
            if ((weldLength / lateralProjOs) <= 0.1)
                return;

            // Local X runs from rodLCSOrigin to rodLCSOriginOs and rodLCSOriginInner fixes the XY
            // plane; all generated weld points are defined in this system.
            IMatrix44 lcsWeldCenterLine = GeomOperation.GetLCSMatrix(rodLCSOrigin, rodLCSOriginOs, rodLCSOriginInner, Plane.XY);

            //Rod hole
            //---------------------
            var platelcs = new Matrix44(connectedPlate.LCS);
            bool applyExceptionPlate = false;
            IPoint3D plateLCSOrigin = null;
            IPoint3D plateRing1LCSOrigin = null;
            IPoint3D plateRing2LCSOrigin = null;
            IPoint3D plateRing3LCSOrigin = null;

            IList<IFemElement1D> femElementsRod = null;
            // Everything below needs the rod's 1D mesh; a rod without mapped FEM elements produces
            // no weld elements or links.
            if (analysisModel.MapStructuralElem1D.TryGetValue(AnalysisModelOperation.StructRodId(connectedBeam.Id), out femElementsRod))
            {
                //Rod mesh, take the two farest nodes
                //-----------------------------------
                IList<IPoint3D> nodesRod = AnalysisModelCreatorOperations.GetRodNodes(analysisModel, femElementsRod);
                if (nodesRod.Count >= 2)
                {
                    // The first rod node is the origin; the second-to-last node, or the second
                    // when there are only two, sets the direction of the rod-axis system.
                    plateLCSOrigin = nodesRod[0];
                    plateRing3LCSOrigin = nodesRod.Count > 2 ? nodesRod[nodesRod.Count - 2] : nodesRod[1];

                    double segPar = 0;
                    // The ring points are the ends of the adapted weld line that does not contain
                    // the first rod node: Line2 when that node lies on Line1, otherwise Line1.
                    if (GeomOperation.IsPointOnSegment(wld.AdaptedGeometry.Line1.Segments.FirstOrDefault(), nodesRod[0], ref segPar, 0.0001, 0.0001, false))
                    {
                        plateRing1LCSOrigin = wld.AdaptedGeometry.Line2.Segments.FirstOrDefault().StartPoint;
                        plateRing2LCSOrigin = wld.AdaptedGeometry.Line2.Segments.FirstOrDefault().EndPoint;
                    }
                    else
                    {
                        plateRing1LCSOrigin = wld.AdaptedGeometry.Line1.Segments.FirstOrDefault().StartPoint;
                        plateRing2LCSOrigin = wld.AdaptedGeometry.Line1.Segments.FirstOrDefault().EndPoint;
                    }
                }

                platelcs.Origin = plateLCSOrigin;
                // Moving the plate LCS origin and mapping local (0, 0, 1) gives a point one unit
                // along the plate normal; it fixes the XZ plane of the rod-axis system here and of
                // the ring-line system below.
                IPoint3D axX = platelcs.TransformToGCS(new Point3D(0, 0, 1));
                IMatrix44 plate1lcsR1R3 = GeomOperation.GetLCSMatrix(plateLCSOrigin, plateRing3LCSOrigin, axX, Plane.XZ);

                platelcs.Origin = plateRing1LCSOrigin;
                IPoint3D axY = platelcs.TransformToGCS(new Point3D(0, 0, 1));
                IMatrix44 plate1lcsR1R2 = GeomOperation.GetLCSMatrix(plateRing1LCSOrigin, plateRing2LCSOrigin, axY, Plane.XZ);

                IPoint3D plateLCSOriginNeg = plate1lcsR1R3.TransformToLCS(plateLCSOrigin);
                IPoint3D plateRing1LCSOriginNeg = plate1lcsR1R3.TransformToLCS(plateRing1LCSOrigin);
                RodWeldEdge linkType = RodWeldEdge.notRodWeldInPlateHole;
                // The edge type comes from local Z in the rod-axis system: first rod node below
                // the first ring point means upper plate edge, above means lower edge, and equal Z
                // keeps notRodWeldInPlateHole.
                if (plateLCSOriginNeg.Z < plateRing1LCSOriginNeg.Z)
                    linkType = RodWeldEdge.upperRodPlateEdge;
                if (plateLCSOriginNeg.Z > plateRing1LCSOriginNeg.Z)
                    linkType = RodWeldEdge.lowerRodPlateEdge;

                //Plate mesh refinement
                //-------------------------------
                double itemTempPlates = plateElemSize * analysisModel.MeshSetupData.WeldRefFactor;
                // The target element length is the plate size times WeldRefFactor, never below
                // MinSize; the segment count is the weld length over it, rounded and at least 1.
                // Example: length 0.1, size 0.02 and factor 0.5 give 0.01, so 10 segments of 0.01.
                if (itemTempPlates < analysisModel.MeshSetupData.MinSize)
                    itemTempPlates = analysisModel.MeshSetupData.MinSize;
                int weldSegmentNumP = (int)Math.Round(weldLength / itemTempPlates);
                weldSegmentNumP = Math.Max(weldSegmentNumP, 1);
                double distEP = weldLength / weldSegmentNumP;

                double shortDistForEqualNodes = 0.0001;

                //Generation of the plate mesh
                //-------------------------------
                IList<IPoint3D> rodLeftWeldNode = new List<IPoint3D>();
                IList<IPoint3D> plateWeldNodes = new List<IPoint3D>();

                // The lateral offsets put the two weld rows half the weld size to each side of the
                // centre line.
                double distLateral = lateralProjOs * 0.5;
                double xpos = 0;
                this.AddWeldElemPoints(xpos, distLateral, -distLateral, rodLeftWeldNode, plateWeldNodes);
                // Each inner station is emitted twice, 0.0001 apart, so the points pair up as (i,
                // i+1) per quad and neighbouring quads are built from distinct points rather than
                // one shared point.
                for (int i = 1; i < weldSegmentNumP; i++)
                {
                    xpos = i * distEP;
                    this.AddWeldElemPoints(xpos - shortDistForEqualNodes * 0.5, distLateral, -distLateral, rodLeftWeldNode, plateWeldNodes);
                    this.AddWeldElemPoints(xpos + shortDistForEqualNodes * 0.5, distLateral, -distLateral, rodLeftWeldNode, plateWeldNodes);
                }

                xpos = weldSegmentNumP * distEP;
                this.AddWeldElemPoints(xpos, distLateral, -distLateral, rodLeftWeldNode, plateWeldNodes);

                //plastic weld element, plate side
                //-------------------------------
                IList<Node> plateWeldNodesLCSAnalysis = new List<Node>(plateWeldNodes.Count);
                for (int i = 0; i < plateWeldNodes.Count; i++)
                {
                    IPoint3D item = plateWeldNodes[i];
                    IPoint3D weldPointTran = lcsWeldCenterLine.TransformToGCS(item);
                    // Each local point is taken to global coordinates and passed to
                    // AddNodeGeneratedReturned with the model's nodes; the returned Node supplies
                    // the element connectivity.
                    Node itemAnalysis = this.AddNodeGeneratedReturned(weldPointTran, analysisModel.Nodes);
                    plateWeldNodesLCSAnalysis.Add(itemAnalysis);
                }

                //plastic weld element, rod side
                //-------------------------------
                IList<Node> rodWeldNodesLCSAnalysis = new List<Node>(rodLeftWeldNode.Count);
                for (int i = 0; i < rodLeftWeldNode.Count; i++)
                {
                    IPoint3D item = rodLeftWeldNode[i];
                    IPoint3D weldPointTran = lcsWeldCenterLine.TransformToGCS(item);
                    Node itemAnalysis = this.AddNodeGeneratedReturned(weldPointTran, analysisModel.Nodes);
                    rodWeldNodesLCSAnalysis.Add(itemAnalysis);
                }

                //rbe3 edge
                //------------
                IList<Node> rbeNodesEdgeNodes = new List<Node>();
                // On the first side only, plate-side weld nodes give edge nodes that are adapted
                // to the edge in the rod-axis system and transformed with the ring-line system
                // into rbeNodesTotal[0]; rod-side weld nodes likewise fill rbeNodesEdgeTotal[0].
                if (rbe3Created)
                {
                    this.AddRbeNodesEdge(analysisModel, plate1lcsR1R3, plateWeldNodesLCSAnalysis, rbeNodesEdgeNodes);
                    this.AdaptToEdge(plate1lcsR1R3, rbeNodesEdgeNodes);
                    this.TransformToArea(analysisModel, rbeNodesEdgeNodes, plate1lcsR1R2, rbeNodesTotal[0]);
                }

                if (rbeEdgeCreated)
                {
                    this.AddRbeNodesEdge(analysisModel, plate1lcsR1R3, rodWeldNodesLCSAnalysis, rbeNodesEdgeTotal[0]);
                    this.AdaptToEdge(plate1lcsR1R3, rbeNodesEdgeTotal[0]);
                }

                Pshell weldPShell = new Pshell();
                // One shell property, set up from the weld size and the weld's unique id, is
                // shared by all quads of this weld.
                this.AddWeldPShell(analysisModel, weldPShell, lateralProjOs, wld.UniqueId);
                IList<IFemElement2D> weldElements = new List<IFemElement2D>();
                // Points are consumed in pairs, one quad per pair; opositeSide swaps which row
                // comes first, reversing the quad's node order.
                for (int i = 0; i < rodWeldNodesLCSAnalysis.Count - 1; i += 2)
                {
                    IFemElement2D item = new FemElement2D();
                    if (opositeSide)
                    {
                        item.IdNode0 = rodWeldNodesLCSAnalysis[i].Id;
                        item.IdNode1 = rodWeldNodesLCSAnalysis[i + 1].Id;
                        item.IdNode2 = plateWeldNodesLCSAnalysis[i + 1].Id;
                        item.IdNode3 = plateWeldNodesLCSAnalysis[i].Id;
                    }
                    else
                    {
                        item.IdNode0 = plateWeldNodesLCSAnalysis[i].Id;
                        item.IdNode1 = plateWeldNodesLCSAnalysis[i + 1].Id;
                        item.IdNode2 = rodWeldNodesLCSAnalysis[i + 1].Id;
                        item.IdNode3 = rodWeldNodesLCSAnalysis[i].Id;
                    }

                    // Area is the length along the weld between the pair's rod nodes times the
                    // rod-to-plate distance, e.g. 0.01 by 0.005 gives 0.00005.
                    double width = GeomOperation.Distance(rodWeldNodesLCSAnalysis[i], rodWeldNodesLCSAnalysis[i + 1]);
                    double height = GeomOperation.Distance(rodWeldNodesLCSAnalysis[i], plateWeldNodesLCSAnalysis[i]);
                    item.Area = width * height;
                    item.IsQuad4 = true;
                    item.IdPshell = weldPShell.ID;
                    item.ID = femElementId++;
                    analysisModel.FemElements2D.Add(item);
                    weldElements.Add(item);
                }

                int plateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(wld, opositeSide);
                // The same list goes under the same key into both maps; the key depends on
                // opositeSide, and SetPlasticWeldsEccentricity finds these elements through
                // MapWeldElements.
                analysisModel.MapStructuralElem2D.Add(plateId, weldElements);
                analysisModel.MapWeldElements.Add(plateId, weldElements);

                //rbe3 creation
                //-------------------------------
                if (!applyExceptionPlate)
                {
                    // With the first rod node on positive local Y of the centre line, plate-side
                    // nodes link into rbeNodesTotal[0] and rod-side nodes into
                    // rbeNodesEdgeTotal[0]; otherwise the two rows swap.
                    bool positiveSide = this.GetPosstiveSide(lcsWeldCenterLine, plateLCSOrigin);

                    IList<Node> rbeNodes0 = plateWeldNodesLCSAnalysis;
                    IList<Node> rbeNodes1 = rodWeldNodesLCSAnalysis;
                    if (!positiveSide)
                    {
                        rbeNodes0 = rodWeldNodesLCSAnalysis;
                        rbeNodes1 = plateWeldNodesLCSAnalysis;
                    }

                    this.AddRbe3LinksEdge(rbeNodesEdgeTotal[0], rbeNodes1, analysisModel);

                    // Edge nodes are tied to the rod nodes, and the collected nodes to the
                    // connected plate, only on the first side; a butt weld's second side links its
                    // own rows to the same collected nodes.
                    if (rbe3Created)
                    {
                        this.AddRbe3LinksNodes(rbeNodesEdgeTotal[0], nodesRod, plate1lcsR1R3, analysisModel);
                    }

                    this.AddRbe3LinksEdge(rbeNodesTotal[0], rbeNodes0, analysisModel);

                    if (rbe3Created)
                    {
                        this.AddRbe3Links(
                            rbeNodesTotal[0],
                            connectedPlate,
                            plate1lcsR1R3 as Matrix44,
                            0.01,
                            false,
                            analysisModel,
                            linkType,
                            null,
                            false,
                            wld.Size);
                    }
                }
            }
        }

        /// <summary>
        /// A point exactly on the local XZ plane, with Y equal to 0, counts as not positive.
        /// </summary>
        private bool GetPosstiveSide(IMatrix44 lcsWeldCenterLine, IPoint3D startPoint)
        {
            IPoint3D tranPoint = lcsWeldCenterLine.TransformToLCS(startPoint);
            return (tranPoint.Y > 0);
        }

        private void AddRbe3LinksNodes(
            IList<Node> rbeNodesEdge,
            IList<IPoint3D> rodNodes,
            IMatrix44 areaSegnentLCS,
            IAnalysisModel analysisModel)
        {
            // Each edge node is linked to the rod's mesh nodes through LineToLineWeld in the given
            // system.
            for (int i = 0; i < rbeNodesEdge.Count; i++)
            {
                IPoint3D rbe = rbeNodesEdge[i];
                this.LineToLineWeld(rbe, rodNodes, areaSegnentLCS, analysisModel);
            }
        }

        //------------------Plastic weld element End------------------------------------------------
    }
}
