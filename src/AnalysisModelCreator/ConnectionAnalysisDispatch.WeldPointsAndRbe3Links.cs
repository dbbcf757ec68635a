/*
 * Builds the finite-element pieces that tie welds into the connection's analysis model. Each
 * straight segment of a weld becomes a strip of four-node shell elements between an upper and a
 * lower node line. Reference nodes are placed on a plate edge line and on the other plate's
 * mid-plane, and RBE3 links join the strip to them and, through them, to the plates. The
 * per-segment reference node lists come from the caller and are filled only when they are still
 * empty, so a later call with the same lists reuses them and matches its element count to them. A
 * separate routine ties one point to an area segment by linear weights, and element and property
 * IDs come from counters held on the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using AnalysisModel;

using CI.BasicTypes;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using CI.DataModel;
using CI.Geometry2D;
using AnalysisModelCreatorConnection;
using CI;
using Connection = SyneLin.Connections.Model;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Ties segPoint to the two nearest points of an area segment with weights found along the
        /// segment's local X axis, then asks CreateWeldRBE3 to build the link. It returns false
        /// when the point's X falls in no span or when the link is not created.
        /// </summary>
        private bool LineToLineWeld(IPoint3D segPoint, IList<IPoint3D> areaSegnentPoints, IMatrix44 areaSegnentLCS, IAnalysisModel analysisModel)
        {
            IPoint3D lcsSegPoint = areaSegnentLCS.TransformToLCS(segPoint);
            // Zeroing local Y and Z projects the point onto the segment's local X axis, so only
            // its position along the segment is compared below.
            lcsSegPoint.Z = (lcsSegPoint.Y = 0.0);
            areaSegnentLCS.TransformToGCS(lcsSegPoint);
            // The X coordinates are kept in the same order as areaSegnentPoints, so index i here
            // names the same node as areaSegnentPoints[i].
            IList<double> areaSegmemtXcoords = new List<double>(areaSegnentPoints.Count);
            foreach (IPoint3D areaPoint in areaSegnentPoints)
            {
                IPoint3D lcsPoint = areaSegnentLCS.TransformToLCS(areaPoint);
                areaSegmemtXcoords.Add(lcsPoint.X);
            }

            IList<ForceInNode> stiffForceImpuls = new List<ForceInNode>();
            // The loop stops at the first span that holds the point. A point lying exactly on a
            // shared station is caught by the end test of the earlier span before the next span is
            // checked.
            for (int i = 0; i < areaSegmemtXcoords.Count - 1; i++)
            {
                double spanStart = areaSegmemtXcoords[i];
                double spanEnd = areaSegmemtXcoords[i + 1];
                // A 1e-4 tolerance snaps a point that sits on a station to that single node with
                // full weight, so no second node gets a near-zero weight.
                if (CI.Extension.IsEqual(spanStart, lcsSegPoint.X, 0.0001))
                {
                    AddStiffForceImpouls(1.0, areaSegnentPoints[i].Id, stiffForceImpuls);
                    break;
                }

                if (CI.Extension.IsEqual(spanEnd, lcsSegPoint.X, 0.0001))
                {
                    AddStiffForceImpouls(1.0, areaSegnentPoints[i + 1].Id, stiffForceImpuls);
                    break;
                }

                // This test expects the X coordinates to rise along the list. Example: a span from
                // 0.0 to 0.1 with the point at 0.03 gives startWeight 0.7 and endWeight 0.3, so
                // the two weights always sum to 1.
                if (spanStart <= lcsSegPoint.X && lcsSegPoint.X <= spanEnd)
                {
                    double spanLength = spanEnd - spanStart;
                    double pointOffset = lcsSegPoint.X - spanStart;
                    double startWeight = (spanEnd - lcsSegPoint.X) / spanLength;
                    double endWeight = pointOffset / spanLength;
                    AddStiffForceImpouls(startWeight, areaSegnentPoints[i].Id, stiffForceImpuls);
                    AddStiffForceImpouls(endWeight, areaSegnentPoints[i + 1].Id, stiffForceImpuls);
                    break;
                }
            }

            // The point is added to drivedPoints and its dependencies are recorded only when at
            // least one weight exists and the RBE3 was created.
            if (stiffForceImpuls.Any() && CreateWeldRBE3(segPoint, stiffForceImpuls, analysisModel))
            {
                drivedPoints.Add(segPoint.Id);
                SetDependencies(segPoint.Id, stiffForceImpuls);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Meshes each segment of a weld as a row of quads and links the row to the plates.
        /// rbeNodesTotal and rbeNodesEdgeTotal hold one list per segment and are shared between
        /// calls: the first call fills them and later calls reuse them.
        /// </summary>
        private void AddWeldElementPlasticPlates(IWeld wld, bool opositeSide, IList<int> drivedPoints, IAnalysisModel analysisModel, IList<IList<Node>> rbeNodesTotal, IList<IList<Node>> rbeNodesEdgeTotal)
        {
            IList<IPoint3D> upperLineUid = null;
            IList<IPoint3D> lowerLineUid = null;
            int lasFemElem2Did = GetLasFemElem2DId(analysisModel);
            // Intermittent welds are cut into their separate pieces first, so count is the number
            // of pieces. A continuous weld is used as one geometry.
            WeldGeometry geometry = (wld.WeldType.HasFlag(WeldTypeCode.IntermittentWeld)) ? (wld as IIntermittentWeld).GetIntermittentSegments() as WeldGeometry : wld.Geometry;
            int count = geometry.Line1.Count;
            // The outer lists are created only once, with one empty inner list per segment. Every
            // later call relies on rbeNodesTotal[m] and rbeNodesEdgeTotal[m] existing for each m
            // below count.
            if (!rbeNodesTotal.Any())
            {
                for (int l = 0; l < count; l++)
                {
                    IList<Node> segmentRbeNodes = new List<Node>();
                    rbeNodesTotal.Add(segmentRbeNodes);
                    IList<Node> segmentRbeEdgeNodes = new List<Node>();
                    rbeNodesEdgeTotal.Add(segmentRbeEdgeNodes);
                }
            }

            for (int m = 0; m < count; m++)
            {
                // Part 0 is treated as the plate whose mid-plane receives the area reference
                // nodes, and part 1 as the plate whose edge the weld runs along. Any further parts
                // are linked like part 0 as stiffeners.
                IPlate plate = wld.ConnectedParts[0] as IPlate;
                IPlate plate2 = wld.ConnectedParts[1] as IPlate;
                int connectedPartsCount = wld.ConnectedParts.Count();
                List<IPlate> connectedStiffeners = new List<IPlate>();
                for (int i = 2; i < connectedPartsCount; i++)
                {
                    connectedStiffeners.Add(wld.ConnectedParts[i] as IPlate);
                }

                // These two flags are read before anything is added, so they tell whether this
                // call creates the reference nodes for segment m or reuses nodes made earlier.
                bool rbeNodesEmpty = !rbeNodesTotal[m].Any();
                bool rbeNodesEdgeEmpty = !rbeNodesEdgeTotal[m].Any();
                PolyLine3D path1Gcs = new PolyLine3D(new ISegment3D[] { geometry.Line1[m] });
                PolyLine3D path2Gcs = new PolyLine3D(new ISegment3D[] { geometry.Line2[m] });
                WeldGeometry segmentGeometry = new WeldGeometry
                {
                    Line1 = path1Gcs,
                    Line2 = path2Gcs,
                    RelatedPltEdge = wld.Geometry.RelatedPltEdge
                };
                // The clone carries only segment m's geometry, so the solid geometry calls below
                // work on a single straight piece.
                IWeld singleWeld = wld.Clone();
                singleWeld.Geometry = segmentGeometry;
                //strange but newly created weld has different guid
                singleWeld.UniqueId = wld.UniqueId;
                // The double-bevel fillet and partial-penetration bevel types take the PJP
                // geometry path, a different choice of height points, and a thickness scaled by
                // √2.
                bool isPJP = wld.WeldType == WeldTypeCode.DoubleBevelFillet || wld.WeldType == WeldTypeCode.PartialPenetrationBevel;

                if (isPJP)
                {
                    WeldTools.GetSolidWeldGeometryPJP(singleWeld, opositeSide, out upperLineUid, out lowerLineUid);
                }
                else
                {
                    WeldTools.GetSolidWeldGeometry(singleWeld, opositeSide, out upperLineUid, out lowerLineUid);
                }

                // Missing solid geometry ends the whole method, not just this segment, so later
                // segments are not meshed.
                if (upperLineUid == null || lowerLineUid == null)
                {
                    return;
                }

                double meshSizeUpper = 2E-2;
                // TryGetValue overwrites the 2E-2 start value, and the setup's maximum size is
                // used when plate2 has no stored size. Plate's own size, when stored, lowers the
                // result to the smaller of the two.
                if (!platesElemSize.TryGetValue(plate2.UniqueId, out meshSizeUpper))
                {
                    meshSizeUpper = meshSetup.MaxSize;
                }

                double elemSize = 2E-2;
                if (platesElemSize.TryGetValue(plate.UniqueId, out elemSize))
                {
                    meshSizeUpper = Math.Min(meshSizeUpper, elemSize);
                }

                IPoint3D p1 = null;
                IPoint3D p2 = null;
                GetThicknessPoints(upperLineUid, isPJP, out p1, out p2);
                // The mid-thickness points of the upper and lower lines become the start and end
                // of the element strip along the grid X axis.
                IPoint3D upperMidPoint = new Point3D((p1.X + p2.X) * 0.5, (p1.Y + p2.Y) * 0.5, (p1.Z + p2.Z) * 0.5);
                IPoint3D p3 = null;
                IPoint3D p4 = null;
                GetThicknessPoints(lowerLineUid, isPJP, out p3, out p4);
                IPoint3D lowerMidPoint = new Point3D((p3.X + p4.X) * 0.5, (p3.Y + p4.Y) * 0.5, (p3.Z + p4.Z) * 0.5);
                IPoint3D p5 = null;
                IPoint3D p6 = null;
                IPoint3D p7 = null;
                AnalysisModelCreatorOperations.GetHeightPoints(upperLineUid, out p5, out p6, out p7);
                IPoint3D lowerHeightPoint;
                IPoint3D upperHeightPoint;
                // For PJP the upper height point is the middle of p6 and p7, otherwise the middle
                // of p5 and p7. The lower height point is the middle of p5 and p6 in both cases.
                // These two points give the grid Y levels of the two node lines.
                if (isPJP)
                {
                    lowerHeightPoint = new Point3D((p5.X + p6.X) * 0.5, (p5.Y + p6.Y) * 0.5, (p5.Z + p6.Z) * 0.5);
                    upperHeightPoint = new Point3D((p6.X + p7.X) * 0.5, (p6.Y + p7.Y) * 0.5, (p6.Z + p7.Z) * 0.5);
                }
                else
                {
                    lowerHeightPoint = new Point3D((p5.X + p6.X) * 0.5, (p5.Y + p6.Y) * 0.5, (p5.Z + p6.Z) * 0.5);
                    upperHeightPoint = new Point3D((p5.X + p7.X) * 0.5, (p5.Y + p7.Y) * 0.5, (p5.Z + p7.Z) * 0.5);
                }

                double weldThickness = wld.Size;
                if (isPJP)
                {
                    weldThickness *= Math.Sqrt(2.0);
                }

                double segmentLength = GeomOperation.Distance(upperMidPoint, lowerMidPoint);
                // A strip shorter than a tenth of the weld thickness ends the method without
                // elements. Example: size 0.005 gives a limit of 0.0005.
                if (segmentLength / weldThickness <= 0.1)
                {
                    return;
                }

                // Grid X runs from the upper mid-thickness point towards the lower one, and the
                // element stations are laid along it from 0 to segmentLength. p2 fixes the XY plane.
                IMatrix44 gridLcs = GeomOperation.GetLCSMatrix(upperMidPoint, lowerMidPoint, p2, CI.Geometry3D.Plane.XY);
                IMatrix44 lcs = plate2.LCS;
                IMatrix44 plateLcs = plate.LCS;
                bool isPlaneWeldInContinuumPlate = false;
                // When the two plates' normals are parallel and PlaneWeld reports false for the
                // upper line, the links are attached the other way round further down.
                if (GeomOperation.IsCollinear(lcs.AxisZ, plateLcs.AxisZ, 0.0001) && !AnalysisModelCreatorOperations.PlaneWeld(upperLineUid))
                {
                    isPlaneWeldInContinuumPlate = true;
                }

                //this section is for setting angles between weld and beam
                IPoint3D plate2NormalPoint = lcs.TransformToGCS(new Point3D(0.0, 0.0, 1.0));
                // The edge matrix is built from the first piece of the full weld's Line2, not from
                // segment m, with plate2's normal fixing its XY plane. All edge projections below
                // use this one line.
                ISegment3D firstSegment = wld.Geometry.Line2[0];
                IMatrix44 iMatrix = GeomOperation.GetLCSMatrix(firstSegment.StartPoint, firstSegment.EndPoint, plate2NormalPoint, CI.Geometry3D.Plane.XY);
                // The base size is refined by the weld factor and then kept at or above the
                // setup's minimum size.
                meshSizeUpper *= analysisModel.MeshSetupData.WeldRefFactor;
                if (meshSizeUpper < analysisModel.MeshSetupData.MinSize)
                {
                    meshSizeUpper = analysisModel.MeshSetupData.MinSize;
                }

                int elemCount = (int)Math.Round(segmentLength / meshSizeUpper);
                elemCount = Math.Max(elemCount, 1);
                // When edge nodes already exist from an earlier call, the element count is forced
                // to half their number, so this strip lines up pair for pair with those nodes.
                // Example: 8 stored nodes give 4 elements whatever the mesh size says.
                if (!rbeNodesEdgeEmpty && elemCount * 2 != rbeNodesEdgeTotal[m].Count)
                {
                    elemCount = rbeNodesEdgeTotal[m].Count / 2;
                }

                double elemLength = segmentLength / elemCount;
                double stationGap = 1.0E-4;
                IPoint3D lowerHeightInGrid = gridLcs.TransformToLCS(lowerHeightPoint);
                IPoint3D upperHeightInGrid = gridLcs.TransformToLCS(upperHeightPoint);
                IList<IPoint3D> upperNodesLcs = new List<IPoint3D>();
                IList<IPoint3D> lowerNodesLcs = new List<IPoint3D>();
                double xx = 0.0;
                AddWeldElemPoints(xx, upperHeightInGrid.Y, lowerHeightInGrid.Y, upperNodesLcs, lowerNodesLcs);
                // Each interior station is doubled 1e-4 apart, so neighbouring quads share no
                // nodes and each line ends with 2 × elemCount points. Example: length 0.1 and mesh size
                // 0.02 give 5 elements and 10 points per line, split around 0.02, 0.04, 0.06 and
                // 0.08.
                for (int j = 1; j < elemCount; j++)
                {
                    xx = j * elemLength;
                    AddWeldElemPoints(xx - stationGap * 0.5, upperHeightInGrid.Y, lowerHeightInGrid.Y, upperNodesLcs, lowerNodesLcs);
                    AddWeldElemPoints(xx + stationGap * 0.5, upperHeightInGrid.Y, lowerHeightInGrid.Y, upperNodesLcs, lowerNodesLcs);
                }

                xx = elemCount * elemLength;
                AddWeldElemPoints(xx, upperHeightInGrid.Y, lowerHeightInGrid.Y, upperNodesLcs, lowerNodesLcs);
                // Grid points are turned back into global coordinates, and each becomes a model
                // node through AddNodeGeneratedReturned. Index k in lowerNodes and upperNodes
                // refers to the same station.
                IList<Node> lowerNodes = new List<Node>(lowerNodesLcs.Count);
                for (int k = 0; k < lowerNodesLcs.Count; k++)
                {
                    IPoint3D p8 = gridLcs.TransformToGCS(lowerNodesLcs[k]);
                    Node lowerNode = AddNodeGeneratedReturned(p8, analysisModel.Nodes);
                    lowerNodes.Add(lowerNode);
                }

                IList<Node> upperNodes = new List<Node>(upperNodesLcs.Count);
                for (int k = 0; k < upperNodesLcs.Count; k++)
                {
                    IPoint3D p9 = gridLcs.TransformToGCS(upperNodesLcs[k]);
                    Node upperNode = AddNodeGeneratedReturned(p9, analysisModel.Nodes);
                    upperNodes.Add(upperNode);
                }

                int properWeldPlateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(singleWeld, opositeSide);
                // The element list for the weld plate ID is created once and registered in both
                // maps as the same list instance, so later adds show up in both.
                if (!analysisModel.MapStructuralElem2D.TryGetValue(properWeldPlateId, out IList<IFemElement2D> weldElements))
                {
                    weldElements = new List<IFemElement2D>();
                    analysisModel.MapStructuralElem2D.Add(properWeldPlateId, weldElements);
                    analysisModel.MapWeldElements.Add(properWeldPlateId, weldElements);
                }

                IList<Node> lastRbe3Nodes = new List<Node>();
                // Area reference nodes are made only on the first call for a segment. Quarter
                // points along the lower line are put on the edge line and then dropped onto
                // plate's mid-plane, and lastRbe3Nodes keeps the edge-line copies for this call
                // alone.
                if (rbeNodesEmpty)
                {
                    AddRbeNodesEdge(analysisModel, iMatrix, lowerNodes, lastRbe3Nodes);
                    AdaptToEdge(iMatrix, lastRbe3Nodes);
                    TransformToArea(analysisModel, lastRbe3Nodes, plateLcs, rbeNodesTotal[m]);
                }

                // Edge reference nodes are made from the upper line on the first call and
                // projected onto the edge line. Later calls match their element count to them.
                if (rbeNodesEdgeEmpty)
                {
                    AddRbeNodesEdge(analysisModel, iMatrix, upperNodes, rbeNodesEdgeTotal[m]);
                    AdaptToEdge(iMatrix, rbeNodesEdgeTotal[m]);
                }

                Pshell pshell = new Pshell();
                AddWeldPShell(analysisModel, pshell, weldThickness, wld.UniqueId);
                // Each pair of stations (i, i+1) makes one quad, and the doubled stations keep
                // neighbouring quads apart. opositeSide reverses the node order, which flips the
                // element's orientation.
                for (int i = 0; i < upperNodes.Count - 1; i += 2)
                {
                    IFemElement2D femElement2D = new FemElement2D();
                    if (opositeSide)
                    {
                        femElement2D.IdNode0 = upperNodes[i].Id;
                        femElement2D.IdNode1 = upperNodes[i + 1].Id;
                        femElement2D.IdNode2 = lowerNodes[i + 1].Id;
                        femElement2D.IdNode3 = lowerNodes[i].Id;
                    }
                    else
                    {
                        femElement2D.IdNode0 = lowerNodes[i].Id;
                        femElement2D.IdNode1 = lowerNodes[i + 1].Id;
                        femElement2D.IdNode2 = upperNodes[i + 1].Id;
                        femElement2D.IdNode3 = upperNodes[i].Id;
                    }

                    double upperEdgeLength = GeomOperation.Distance(upperNodes[i], upperNodes[i + 1]);
                    double sideLength = GeomOperation.Distance(upperNodes[i], lowerNodes[i]);
                    // The area is the product of the upper edge length and the side length at
                    // station i, so it treats the quad as a rectangle.
                    femElement2D.Area = upperEdgeLength * sideLength;
                    femElement2D.IsQuad4 = true;
                    femElement2D.IdPshell = pshell.ID;
                    // IDs continue from the last 2D element in the model and rise by one for each
                    // quad.
                    femElement2D.ID = lasFemElem2Did++;
                    analysisModel.FemElements2D.Add(femElement2D);
                    weldElements.Add(femElement2D);
                }

                // Here the links are swapped: upper weld nodes tie to the nodes on plate's
                // mid-plane, and lower ones to this call's edge-line nodes. lastRbe3Nodes is
                // filled only when rbeNodesEmpty is set, so a repeat call for a segment always takes the
                // other branch.
                if (isPlaneWeldInContinuumPlate && lastRbe3Nodes.Any())
                {
                    AddRbe3LinksEdge(rbeNodesTotal[m], upperNodes, analysisModel);
                    if (rbeNodesEmpty)
                    {
                        AddRbe3Links(rbeNodesTotal[m], plate, GeomOperation.MatrixRegion(plate2.Geometry), plate2.Thickness, false, analysisModel, RodWeldEdge.notRodWeldInPlateHole, null, isPJP, wld.Size);
                    }

                    AddRbe3LinksEdge(lastRbe3Nodes, lowerNodes, analysisModel);
                    if (rbeNodesEmpty)
                    {
                        AddRbe3Links(lastRbe3Nodes, plate2, null, 0.0, false, analysisModel, RodWeldEdge.notRodWeldInPlateHole, null, isPJP, wld.Size);
                    }

                    AddMapWeldPoints(wld.UniqueId, lowerNodes, analysisModel);
                }
                else
                {
                    // In the usual case the upper nodes tie to the edge reference nodes and the
                    // lower nodes tie to the mid-plane reference nodes. The reference nodes are
                    // linked to the plates only on the call that created them.
                    IList<IRbe3> addRebs = new List<IRbe3>();

                    AddRbe3LinksEdge(rbeNodesEdgeTotal[m], upperNodes, analysisModel, addRebs);
                    if (rbeNodesEmpty)
                    {
                        AddRbe3Links(rbeNodesEdgeTotal[m], plate2, null, 0.0, false, analysisModel, RodWeldEdge.notRodWeldInPlateHole, null, isPJP, wld.Size);
                    }

                    AddRbe3LinksEdge(rbeNodesTotal[m], lowerNodes, analysisModel, addRebs);
                    if (rbeNodesEmpty)
                    {
                        bool isQualitySpecifiedPartialPenetrationWeld = wld.WeldType.IsOneSideFillet();

                        // One-side fillet types pass true here. Plate and each stiffener are
                        // linked to the same mid-plane nodes, using plate2's region and thickness.
                        AddRbe3Links(rbeNodesTotal[m], plate, GeomOperation.MatrixRegion(plate2.Geometry), plate2.Thickness, isQualitySpecifiedPartialPenetrationWeld, analysisModel, RodWeldEdge.notRodWeldInPlateHole, null, isPJP, wld.Size);
                        foreach (IPlate connectedStiffener in connectedStiffeners)
                        {
                            AddRbe3Links(rbeNodesTotal[m], connectedStiffener, GeomOperation.MatrixRegion(plate2.Geometry), plate2.Thickness, isQualitySpecifiedPartialPenetrationWeld, analysisModel, RodWeldEdge.notRodWeldInPlateHole, null, isPJP, wld.Size);
                        }
                    }

                    AddMapWeldPoints(wld.UniqueId, lowerNodes, analysisModel);
                }

                // Pairs are stored once per weld. They are taken index by index from the two
                // shared lists for as many entries as segment m has area nodes, and both lists are
                // then cleared for the next weld.
                if (!weldPairedRbe3RefPoints.ContainsKey(wld.UniqueId))
                {
                    if (pairedRbe3RefPoints1?.Count > 0)
                    {
                        if (pairedRbe3RefPoints2?.Count > 0 && pairedRbe3RefPoints1.Count == pairedRbe3RefPoints2.Count)
                        {
                            weldPairedRbe3RefPoints.Add(wld.UniqueId, new List<Tuple<Node, Node>>());
                            for (int pairsIdx = 0; pairsIdx < rbeNodesTotal[m].Count; pairsIdx++)
                            {
                                Tuple<Node, Node> rbePair = new Tuple<Node, Node>(pairedRbe3RefPoints1[pairsIdx], pairedRbe3RefPoints2[pairsIdx]);
                                weldPairedRbe3RefPoints[wld.UniqueId].Add(rbePair);
                            }

                            pairedRbe3RefPoints1.Clear();
                            pairedRbe3RefPoints2.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add weld node to map weld points.
        /// </summary>
        /// <param name="weldUniqueId"></param>
        /// <param name="lowerUid">it si better to use lower plate, because of whole pass detection (lower plate is like reinforcemnet)</param>
        /// <param name="analysisModel"></param>
        private void AddMapWeldPoints(int weldUniqueId, IList<Node> lowerUid, IAnalysisModel analysisModel)
        {
            // The nodes are copied into a new list of points, so later changes to the caller's
            // list do not affect the map. A second call for the same weld appends to the stored
            // list instead of replacing it.
            IList<IPoint3D> pts = new List<IPoint3D>(lowerUid);
            if (analysisModel.MapWeldPoints.TryGetValue(weldUniqueId, out IList<IPoint3D> existingPoints))
            {
                existingPoints.AddRange(pts);
                return;
            }

            analysisModel.MapWeldPoints.Add(weldUniqueId, pts);
        }

        /// <summary>
        /// Remove weld nodes - unused.
        /// </summary>
        /// <param name="analysisModel"></param>
        /// <param name="nds"></param>
        private void RemoveNodes(IAnalysisModel analysisModel, IList<Node> nds)
        {
            // Each node is removed by a Remove call on the model's node collection.
            foreach (Node nd in nds)
            {
                analysisModel.Nodes.Remove(nd);
            }
        }

        /// <summary>
        /// Each node is projected along the plate normal onto the plate's local Z = 0 plane, and a
        /// node is made there. Output index i matches input index i, so both lists can be paired by
        /// position.
        /// </summary>
        private void TransformToArea(IAnalysisModel analysisModel, IList<Node> rbeNodesEdgeLower, IMatrix44 lcsAreaPlate, IList<Node> rbeNodesEdgeArea)
        {
            for (int i = 0; i < rbeNodesEdgeLower.Count; i++)
            {
                Node node = rbeNodesEdgeLower[i];
                IPoint3D localPoint = lcsAreaPlate.TransformToLCS(new Point3D(node));
                localPoint.Z = 0.0;
                IPoint3D p = lcsAreaPlate.TransformToGCS(localPoint);
                Node areaNode = AddNodeGeneratedReturned(p, analysisModel.Nodes);
                rbeNodesEdgeArea.Add(areaNode);
            }
        }

        /// <summary>
        /// Fills a weld shell property: its thickness, its weld flag, the code-dependent factor
        /// from codeBridge, and a new ID from the shared property counter.
        /// </summary>
        private void AddWeldPShell(IAnalysisModel analysisModel, Pshell pshell, double weldThickness, int weldUid)
        {
            double clwFactor = codeBridge.WeldClwFactor();
            pshell.Clw = clwFactor;
            pshell.Weld = true;
            pshell.BendingMomentInertiaRatio = 1.0;
            pshell.TransverseInertiaRatio = 0.8333;
            pshell.Thickness = weldThickness;
            pshell.ID = lastPropertyId++;
            // Material IDs are set only when a weld material is stored for this weld's unique ID.
            // Otherwise the property keeps its default material IDs.
            if (mapMaterialsWld.TryGetValue(weldUid, out MaterialIso weldMaterial))
            {
                pshell.IdMaterialBending = weldMaterial.ID;
                pshell.IdMaterialMembrane = weldMaterial.ID;
            }

            // The property is added to a list only for an AnalysisModelK2 model, yet the ID
            // counter still advances for other models.
            if (analysisModel is AnalysisModelK2 analysisModelK)
            {
                analysisModelK.Pshells.Add(pshell);
            }
        }

        /// <summary>
        /// Moves each node in place onto the X axis of the given matrix by zeroing its local Y and
        /// Z. The node objects themselves change, so every list holding them sees the new position.
        /// </summary>
        private void AdaptToEdge(IMatrix44 lineEdgeSegmentLcs, IList<Node> nodes)
        {
            foreach (Node node in nodes)
            {
                IPoint3D localPoint = lineEdgeSegmentLcs.TransformToLCS(node);
                localPoint.Y = 0.0;
                localPoint.Z = 0.0;
                IPoint3D projectedPoint = lineEdgeSegmentLcs.TransformToGCS(localPoint);
                node.X = projectedPoint.X;
                node.Y = projectedPoint.Y;
                node.Z = projectedPoint.Z;
            }
        }

        /// <summary>
        /// Appends one point to each line at the same station X in the grid plane (Z = 0). This
        /// keeps the upper and lower lists the same length and aligned by index.
        /// </summary>
        private void AddWeldElemPoints(double xx, double upHeightY, double lwHeightY, IList<IPoint3D> upper, IList<IPoint3D> lower)
        {
            IPoint3D upperPoint = new Point3D(xx, upHeightY, 0.0);
            IPoint3D lowerPoint = new Point3D(xx, lwHeightY, 0.0);
            upper.Add(upperPoint);
            lower.Add(lowerPoint);
        }

        /// <summary>
        /// For each station pair (i, i+1), adds nodes at 25% and 75% of the way between them, with
        /// local Z zeroed in the edge frame. Example: stations at X 0.0 and 0.02 give nodes at
        /// 0.005 and 0.015, so the output has as many nodes as the paired input.
        /// </summary>
        private void AddRbeNodesEdge(IAnalysisModel analysisModel, IMatrix44 lcsEdgePlate, IList<Node> upperUid, IList<Node> rbeNodesEdge)
        {
            for (int i = 0; i < upperUid.Count - 1; i += 2)
            {
                Node node = upperUid[i];
                Node nextNode = upperUid[i + 1];
                IPoint3D nodeLocal = lcsEdgePlate.TransformToLCS(new Point3D(node));
                IPoint3D nextNodeLocal = lcsEdgePlate.TransformToLCS(new Point3D(nextNode));
                IPoint3D quarterLocal = GeomOperation.GetLinearPoint(nodeLocal, nextNodeLocal, 0.25);
                quarterLocal.Z = 0.0;
                IPoint3D quarterPoint = lcsEdgePlate.TransformToGCS(quarterLocal);
                Node quarterNode = AddNodeGeneratedReturned(quarterPoint, analysisModel.Nodes);
                rbeNodesEdge.Add(quarterNode);
                IPoint3D threeQuarterLocal = GeomOperation.GetLinearPoint(nodeLocal, nextNodeLocal, 0.75);
                threeQuarterLocal.Z = 0.0;
                IPoint3D threeQuarterPoint = lcsEdgePlate.TransformToGCS(threeQuarterLocal);
                Node threeQuarterNode = AddNodeGeneratedReturned(threeQuarterPoint, analysisModel.Nodes);
                rbeNodesEdge.Add(threeQuarterNode);
            }
        }

        /// <summary>
        /// Works like AddRbeNodesEdge, but also drops each quarter point onto the area plate's
        /// mid-plane (local Z = 0 of lcsAreaPlate) before creating the node.
        /// </summary>
        private void AddRbeNodesArea(IAnalysisModel analysisModel, IMatrix44 lcsEdgePlate, IMatrix44 lcsAreaPlate, IList<Node> lowerUid, IList<Node> rbeNodes)
        {
            for (int i = 0; i < lowerUid.Count - 1; i += 2)
            {
                Node node = lowerUid[i];
                Node nextNode = lowerUid[i + 1];
                IPoint3D nodeLocal = lcsEdgePlate.TransformToLCS(new Point3D(node));
                IPoint3D nextNodeLocal = lcsEdgePlate.TransformToLCS(new Point3D(nextNode));
                IPoint3D quarterLocal = GeomOperation.GetLinearPoint(nodeLocal, nextNodeLocal, 0.25);
                quarterLocal.Z = 0.0;
                IPoint3D quarterPoint = lcsEdgePlate.TransformToGCS(quarterLocal);
                quarterPoint = lcsAreaPlate.TransformToLCS(quarterPoint);
                quarterPoint.Z = 0.0;
                quarterPoint = lcsAreaPlate.TransformToGCS(quarterPoint);
                Node quarterNode = AddNodeGeneratedReturned(quarterPoint, analysisModel.Nodes);
                rbeNodes.Add(quarterNode);
                IPoint3D threeQuarterLocal = GeomOperation.GetLinearPoint(nodeLocal, nextNodeLocal, 0.75);
                threeQuarterLocal.Z = 0.0;
                IPoint3D threeQuarterPoint = lcsEdgePlate.TransformToGCS(threeQuarterLocal);
                threeQuarterPoint = lcsAreaPlate.TransformToLCS(threeQuarterPoint);
                threeQuarterPoint.Z = 0.0;
                threeQuarterPoint = lcsAreaPlate.TransformToGCS(threeQuarterPoint);
                Node threeQuarterNode = AddNodeGeneratedReturned(threeQuarterPoint, analysisModel.Nodes);
                rbeNodes.Add(threeQuarterNode);
            }
        }

        /// <summary>
        /// Walks both lists two at a time up to the shorter length. Both nodes of a station pair
        /// are tied to the same two reference nodes rbeNodes[i] and rbeNodes[i+1], so each pair
        /// gets two RBE3 links.
        /// </summary>
        private void AddRbe3LinksEdge(IList<Node> rbeNodes, IList<Node> lowerUid, IAnalysisModel analysisModel, IList<IRbe3> addRebs = null)
        {
            int lowerCount = lowerUid.Count;
            int rbeCount = rbeNodes.Count;
            int nodeCount = Math.Min(rbeCount, lowerCount);
            for (int i = 0; i < nodeCount; i += 2)
            {
                AddRbe3LinksUnity(analysisModel, lowerUid[i].Id, rbeNodes[i].Id, rbeNodes[i + 1].Id, "123456", addRebs);
                AddRbe3LinksUnity(analysisModel, lowerUid[i + 1].Id, rbeNodes[i].Id, rbeNodes[i + 1].Id, "123456", addRebs);
            }
        }

        /// <summary>
        /// Creates an RBE3 whose GridNode is the given node, with equal weights of 1.0 on two other
        /// nodes and the given component string. The ID comes from the shared 1D counter, and the
        /// link is also added to addRebs when that list is given.
        /// </summary>
        private void AddRbe3LinksUnity(IAnalysisModel analysisModel, int gridNode, int gridNode0, int gridNode1, string comps, IList<IRbe3> addRebs = null)
        {
            Rbe3 rbe = new Rbe3();
            rbe.ID = lastElemen1DId++;
            rbe.GridNode = gridNode;
            rbe.ComponentNumbers = comps;
            rbe.ShearContact = true;
            rbe.AddWeight(gridNode0, 1.0);
            rbe.AddWeight(gridNode1, 1.0);
            analysisModel.Rbes3.Add(rbe);
            if (addRebs != null)
            {
                addRebs.Add(rbe);
            }
        }

        /// <summary>
        /// Returns 1 for a model with no 2D elements, otherwise the ID of the last element in the
        /// list plus one. The last element is used, not the one with the largest ID.
        /// </summary>
        private int GetLasFemElem2DId(IAnalysisModel analysisModel)
        {
            int result = 1;
            if (analysisModel.FemElements2D.Any())
            {
                result = analysisModel.FemElements2D.Last().ID;
                result++;
            }

            return result;
        }
    }
}
