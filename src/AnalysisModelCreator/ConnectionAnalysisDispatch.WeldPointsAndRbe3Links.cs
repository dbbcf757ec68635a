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
        /// Ties a weld point to an area edge by projecting it onto the edge's local X axis and
        /// weighting the nearest edge nodes. Nothing is added and false is returned when the
        /// projection lies outside every span or the constraint is not created. Each area point
        /// must be an IModelItem.
        /// </summary>
        private bool LineToLineWeld(IPoint3D segPoint, IList<IPoint3D> areaSegnentPoints, IMatrix44 areaSegnentLCS, IAnalysisModel analysisModel)
        {
            IPoint3D lcsSegPoint = areaSegnentLCS.TransformToLCS(segPoint);
            // Only the position along the edge counts; the local Y and Z are dropped.
            lcsSegPoint.Z = (lcsSegPoint.Y = 0.0);
            areaSegnentLCS.TransformToGCS(lcsSegPoint);
            IList<double> areaSegmemtXcoords = new List<double>(areaSegnentPoints.Count);
            foreach (IPoint3D item in areaSegnentPoints)
            {
                IPoint3D lcsPoint = areaSegnentLCS.TransformToLCS(item);
                areaSegmemtXcoords.Add(lcsPoint.X);
            }

            IList<ForceInNode> stiffForceImpuls = new List<ForceInNode>();
            for (int i = 0; i < areaSegmemtXcoords.Count - 1; i++)
            {
                double num = areaSegmemtXcoords[i];
                double num2 = areaSegmemtXcoords[i + 1];
                // A point within 1e-4 of a node is tied to that node alone, with weight 1.
                if (CI.Extension.IsEqual(num, lcsSegPoint.X, 0.0001))
                {
                    AddStiffForceImpouls(1.0, areaSegnentPoints[i].Id, stiffForceImpuls);
                    break;
                }

                if (CI.Extension.IsEqual(num2, lcsSegPoint.X, 0.0001))
                {
                    AddStiffForceImpouls(1.0, areaSegnentPoints[i + 1].Id, stiffForceImpuls);
                    break;
                }

                // A span matches only when its X values ascend. The weights are linear and sum to
                // 1: nodes at X 0 and 0.4 with the point at 0.1 give 0.75 and 0.25.
                if (num <= lcsSegPoint.X && lcsSegPoint.X <= num2)
                {
                    double num3 = num2 - num;
                    double num4 = lcsSegPoint.X - num;
                    double scale = (num2 - lcsSegPoint.X) / num3;
                    double scale2 = num4 / num3;
                    AddStiffForceImpouls(scale, areaSegnentPoints[i].Id, stiffForceImpuls);
                    AddStiffForceImpouls(scale2, areaSegnentPoints[i + 1].Id, stiffForceImpuls);
                    break;
                }
            }

            // The point is marked as driven and its dependencies are recorded only when the
            // constraint is created.
            if (stiffForceImpuls.Any() && CreateWeldRBE3(segPoint, stiffForceImpuls, analysisModel))
            {
                drivedPoints.Add(segPoint.Id);
                SetDependencies(segPoint.Id, stiffForceImpuls);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds quad shell elements for each weld segment between its two solid outlines, using
        /// the intermittent segments for intermittent welds. These are linked by RBE3 to plate,
        /// plate2 and any further connected plates. ConnectedParts must hold at least two entries.
        /// </summary>
        private void AddWeldElementPlasticPlates(IWeld wld, bool opositeSide, IList<int> drivedPoints, IAnalysisModel analysisModel, IList<IList<Node>> rbeNodesTotal, IList<IList<Node>> rbeNodesEdgeTotal)
        {
            IList<IPoint3D> upperLineUid = null;
            IList<IPoint3D> lowerLineUid = null;
            int lasFemElem2Did = GetLasFemElem2DId(analysisModel);
            WeldGeometry geometry = (wld.WeldType.HasFlag(WeldTypeCode.IntermittentWeld)) ? (wld as IIntermittentWeld).GetIntermittentSegments() as WeldGeometry : wld.Geometry;
            int count = geometry.Line1.Count;
            // The per-segment lists are created on the first call only, one per segment, and are
            // indexed by segment below.
            if (!rbeNodesTotal.Any())
            {
                for (int l = 0; l < count; l++)
                {
                    IList<Node> item = new List<Node>();
                    rbeNodesTotal.Add(item);
                    IList<Node> item2 = new List<Node>();
                    rbeNodesEdgeTotal.Add(item2);
                }
            }

            for (int m = 0; m < count; m++)
            {
                IPlate plate = wld.ConnectedParts[0] as IPlate;
                IPlate plate2 = wld.ConnectedParts[1] as IPlate;
                int num = wld.ConnectedParts.Count();
                List<IPlate> list = new List<IPlate>();
                for (int i = 2; i < num; i++)
                {
                    list.Add(wld.ConnectedParts[i] as IPlate);
                }

                // Reference nodes and plate links for a segment are built only while its lists are
                // empty. A later call, such as the opposite side, reuses them.
                bool flag = !rbeNodesTotal[m].Any();
                bool flag2 = !rbeNodesEdgeTotal[m].Any();
                PolyLine3D path1Gcs = new PolyLine3D(new ISegment3D[] { geometry.Line1[m] });
                PolyLine3D path2Gcs = new PolyLine3D(new ISegment3D[] { geometry.Line2[m] });
                WeldGeometry geometry2 = new WeldGeometry
                {
                    Line1 = path1Gcs,
                    Line2 = path2Gcs,
                    RelatedPltEdge = wld.Geometry.RelatedPltEdge
                };
                IWeld singleWeld = wld.Clone();
                singleWeld.Geometry = geometry2;
                //strange but newly created weld has different guid
                singleWeld.UniqueId = wld.UniqueId;
                bool flag3 = wld.WeldType == WeldTypeCode.DoubleBevelFillet || wld.WeldType == WeldTypeCode.PartialPenetrationBevel;

                if (flag3)
                {
                    WeldTools.GetSolidWeldGeometryPJP(singleWeld, opositeSide, out upperLineUid, out lowerLineUid);
                }
                else
                {
                    WeldTools.GetSolidWeldGeometry(singleWeld, opositeSide, out upperLineUid, out lowerLineUid);
                }

                // Without both outlines the method returns, so the remaining segments get no
                // elements.
                if (upperLineUid == null || lowerLineUid == null)
                {
                    return;
                }

                // The mesh size starts from plate2's element size, or the global maximum when it
                // has none. It is then lowered to plate's size when that is smaller.
                double meshSizeUpper = 2E-2;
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
                GetThicknessPoints(upperLineUid, flag3, out p1, out p2);
                IPoint3D iPoint3D = new Point3D((p1.X + p2.X) * 0.5, (p1.Y + p2.Y) * 0.5, (p1.Z + p2.Z) * 0.5);
                IPoint3D p3 = null;
                IPoint3D p4 = null;
                GetThicknessPoints(lowerLineUid, flag3, out p3, out p4);
                IPoint3D iPoint3D2 = new Point3D((p3.X + p4.X) * 0.5, (p3.Y + p4.Y) * 0.5, (p3.Z + p4.Z) * 0.5);
                IPoint3D p5 = null;
                IPoint3D p6 = null;
                IPoint3D p7 = null;
                AnalysisModelCreatorOperations.GetHeightPoints(upperLineUid, out p5, out p6, out p7);
                IPoint3D point3D;
                IPoint3D point3D2;
                if (flag3)
                {
                    point3D = new Point3D((p5.X + p6.X) * 0.5, (p5.Y + p6.Y) * 0.5, (p5.Z + p6.Z) * 0.5);
                    point3D2 = new Point3D((p6.X + p7.X) * 0.5, (p6.Y + p7.Y) * 0.5, (p6.Z + p7.Z) * 0.5);
                }
                else
                {
                    point3D = new Point3D((p5.X + p6.X) * 0.5, (p5.Y + p6.Y) * 0.5, (p5.Z + p6.Z) * 0.5);
                    point3D2 = new Point3D((p5.X + p7.X) * 0.5, (p5.Y + p7.Y) * 0.5, (p5.Z + p7.Z) * 0.5);
                }

                double num2 = wld.Size;
                // For double bevel fillet and partial penetration bevel welds, the shell thickness
                // is the size times √2. For example, 0.005 becomes about 0.00707.
                if (flag3)
                {
                    num2 *= Math.Sqrt(2.0);
                }

                double num3 = GeomOperation.Distance(iPoint3D, iPoint3D2);
                // Segments whose length is at most a tenth of the element thickness get no
                // elements. The return also skips every later segment. Example: thickness 0.00707
                // stops lengths up to 0.000707.
                if (num3 / num2 <= 0.1)
                {
                    return;
                }

                // Grid X runs from the upper mid-thickness point towards the lower one, and the
                // element stations are laid along it from 0 to num3. p2 fixes the XY plane.
                IMatrix44 gridLcs = GeomOperation.GetLCSMatrix(iPoint3D, iPoint3D2, p2, CI.Geometry3D.Plane.XY);
                IMatrix44 lcs = plate2.LCS;
                IMatrix44 lcs2 = plate.LCS;
                bool isPlaneWeldInContinuumPlate = false;
                if (GeomOperation.IsCollinear(lcs.AxisZ, lcs2.AxisZ, 0.0001) && !AnalysisModelCreatorOperations.PlaneWeld(upperLineUid))
                {
                    isPlaneWeldInContinuumPlate = true;
                }

                //this section is for setting angles between weld and beam
                IPoint3D iPoint3D3 = lcs.TransformToGCS(new Point3D(0.0, 0.0, 1.0));
                // This always uses the first segment of the whole weld, not segment m, with
                // plate2's normal setting the XY plane. The edge reference nodes are pulled onto
                // its X axis.
                ISegment3D iSegment3D = wld.Geometry.Line2[0];
                IMatrix44 iMatrix = GeomOperation.GetLCSMatrix(iSegment3D.StartPoint, iSegment3D.EndPoint, iPoint3D3, CI.Geometry3D.Plane.XY);
                // Scaled by the weld refinement factor and never below the model minimum. Example:
                // 0.02 × 0.5 gives 0.01.
                meshSizeUpper *= analysisModel.MeshSetupData.WeldRefFactor;
                if (meshSizeUpper < analysisModel.MeshSetupData.MinSize)
                {
                    meshSizeUpper = analysisModel.MeshSetupData.MinSize;
                }

                // At least one element is made, even when the length is under half a mesh size.
                int num4 = (int)Math.Round(num3 / meshSizeUpper);
                num4 = Math.Max(num4, 1);
                // A later call for the same segment has to match the reference nodes made by the
                // first call. Those hold two nodes per element, so the element count is taken from
                // them. For example, 10 edge nodes force 5 elements.
                if (!flag2 && num4 * 2 != rbeNodesEdgeTotal[m].Count)
                {
                    num4 = rbeNodesEdgeTotal[m].Count / 2;
                }

                double num5 = num3 / num4;
                double num6 = 1.0E-4;
                IPoint3D gcsLineMiddle = gridLcs.TransformToLCS(point3D);
                IPoint3D gcsLineMiddle2 = gridLcs.TransformToLCS(point3D2);
                IList<IPoint3D> upperNodesLcs = new List<IPoint3D>();
                IList<IPoint3D> lowerNodesLcs = new List<IPoint3D>();
                double xx = 0.0;
                AddWeldElemPoints(xx, gcsLineMiddle2.Y, gcsLineMiddle.Y, upperNodesLcs, lowerNodesLcs);
                // Each interior station is doubled 1e-4 apart, so neighbouring quads share no
                // nodes and each line ends with 2 × num4 points. Example: length 0.1 and mesh size
                // 0.02 give 5 elements and 10 points per line, split around 0.02, 0.04, 0.06 and
                // 0.08.
                for (int j = 1; j < num4; j++)
                {
                    xx = j * num5;
                    AddWeldElemPoints(xx - num6 * 0.5, gcsLineMiddle2.Y, gcsLineMiddle.Y, upperNodesLcs, lowerNodesLcs);
                    AddWeldElemPoints(xx + num6 * 0.5, gcsLineMiddle2.Y, gcsLineMiddle.Y, upperNodesLcs, lowerNodesLcs);
                }

                xx = num4 * num5;
                AddWeldElemPoints(xx, gcsLineMiddle2.Y, gcsLineMiddle.Y, upperNodesLcs, lowerNodesLcs);
                IList<Node> list2 = new List<Node>(lowerNodesLcs.Count);
                for (int k = 0; k < lowerNodesLcs.Count; k++)
                {
                    IPoint3D p8 = gridLcs.TransformToGCS(lowerNodesLcs[k]);
                    Node item3 = AddNodeGeneratedReturned(p8, analysisModel.Nodes);
                    list2.Add(item3);
                }

                IList<Node> list3 = new List<Node>(upperNodesLcs.Count);
                for (int k = 0; k < upperNodesLcs.Count; k++)
                {
                    IPoint3D p9 = gridLcs.TransformToGCS(upperNodesLcs[k]);
                    Node item4 = AddNodeGeneratedReturned(p9, analysisModel.Nodes);
                    list3.Add(item4);
                }

                int properWeldPlateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(singleWeld, opositeSide);
                // A new list is registered under the same key in both maps, so elements added
                // later appear in both.
                if (!analysisModel.MapStructuralElem2D.TryGetValue(properWeldPlateId, out IList<IFemElement2D> value))
                {
                    value = new List<IFemElement2D>();
                    analysisModel.MapStructuralElem2D.Add(properWeldPlateId, value);
                    analysisModel.MapWeldElements.Add(properWeldPlateId, value);
                }

                IList<Node> lastRbe3Nodes = new List<Node>();
                // Reference nodes are made at the quarter points of each lower element edge and
                // set on the edge line. They are then projected onto plate's mid-plane, and only
                // the projections are kept for the segment.
                if (flag)
                {
                    AddRbeNodesEdge(analysisModel, iMatrix, list2, lastRbe3Nodes);
                    AdaptToEdge(iMatrix, lastRbe3Nodes);
                    TransformToArea(analysisModel, lastRbe3Nodes, lcs2, rbeNodesTotal[m]);
                }

                if (flag2)
                {
                    AddRbeNodesEdge(analysisModel, iMatrix, list3, rbeNodesEdgeTotal[m]);
                    AdaptToEdge(iMatrix, rbeNodesEdgeTotal[m]);
                }

                Pshell pshell = new Pshell();
                AddWeldPShell(analysisModel, pshell, num2, wld.UniqueId);
                for (int i = 0; i < list3.Count - 1; i += 2)
                {
                    IFemElement2D femElement2D = new FemElement2D();
                    // The opposite side lists the same four nodes in reverse winding.
                    if (opositeSide)
                    {
                        femElement2D.IdNode0 = list3[i].Id;
                        femElement2D.IdNode1 = list3[i + 1].Id;
                        femElement2D.IdNode2 = list2[i + 1].Id;
                        femElement2D.IdNode3 = list2[i].Id;
                    }
                    else
                    {
                        femElement2D.IdNode0 = list2[i].Id;
                        femElement2D.IdNode1 = list2[i + 1].Id;
                        femElement2D.IdNode2 = list3[i + 1].Id;
                        femElement2D.IdNode3 = list3[i].Id;
                    }

                    double num8 = GeomOperation.Distance(list3[i], list3[i + 1]);
                    double num9 = GeomOperation.Distance(list3[i], list2[i]);
                    // The area is the upper edge length times the first side length, which treats
                    // the quad as a rectangle.
                    femElement2D.Area = num8 * num9;
                    femElement2D.IsQuad4 = true;
                    femElement2D.IdPshell = pshell.ID;
                    // IDs continue from the last element already in the model.
                    femElement2D.ID = lasFemElem2Did++;
                    analysisModel.FemElements2D.Add(femElement2D);
                    value.Add(femElement2D);
                }

                // Here the links are swapped: upper weld nodes tie to the nodes on plate's
                // mid-plane, and lower ones to this call's edge-line nodes. lastRbe3Nodes is
                // filled only when flag is set, so a repeat call for a segment always takes the
                // other branch.
                if (isPlaneWeldInContinuumPlate && lastRbe3Nodes.Any())
                {
                    AddRbe3LinksEdge(rbeNodesTotal[m], list3, analysisModel);
                    if (flag)
                    {
                        AddRbe3Links(rbeNodesTotal[m], plate, GeomOperation.MatrixRegion(plate2.Geometry), plate2.Thickness, false, analysisModel, RodWeldEdge.notRodWeldInPlateHole, null, flag3, wld.Size);
                    }

                    AddRbe3LinksEdge(lastRbe3Nodes, list2, analysisModel);
                    if (flag)
                    {
                        AddRbe3Links(lastRbe3Nodes, plate2, null, 0.0, false, analysisModel, RodWeldEdge.notRodWeldInPlateHole, null, flag3, wld.Size);
                    }

                    AddMapWeldPoints(wld.UniqueId, list2, analysisModel);
                }
                else
                {
                    IList<IRbe3> addRebs = new List<IRbe3>();

                    AddRbe3LinksEdge(rbeNodesEdgeTotal[m], list3, analysisModel, addRebs);
                    if (flag)
                    {
                        AddRbe3Links(rbeNodesEdgeTotal[m], plate2, null, 0.0, false, analysisModel, RodWeldEdge.notRodWeldInPlateHole, null, flag3, wld.Size);
                    }

                    AddRbe3LinksEdge(rbeNodesTotal[m], list2, analysisModel, addRebs);
                    if (flag)
                    {
                        bool isQualitySpecifiedPartialPenetrationWeld = wld.WeldType.IsOneSideFillet();

                        AddRbe3Links(rbeNodesTotal[m], plate, GeomOperation.MatrixRegion(plate2.Geometry), plate2.Thickness, isQualitySpecifiedPartialPenetrationWeld, analysisModel, RodWeldEdge.notRodWeldInPlateHole, null, flag3, wld.Size);
                        // Connected parts beyond the second are linked to the same reference nodes
                        // as plate.
                        foreach (IPlate connectedStiffener in list)
                        {
                            AddRbe3Links(rbeNodesTotal[m], connectedStiffener, GeomOperation.MatrixRegion(plate2.Geometry), plate2.Thickness, isQualitySpecifiedPartialPenetrationWeld, analysisModel, RodWeldEdge.notRodWeldInPlateHole, null, flag3, wld.Size);
                        }
                    }

                    AddMapWeldPoints(wld.UniqueId, list2, analysisModel);
                }

                // Pairs are stored once per weld. Both buffers must hold the same count, at least
                // the number of reference nodes of this segment. They are cleared after copying.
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
            // A copy of the node list is stored. A weld met again appends to its existing points.
            IList<IPoint3D> pts = new List<IPoint3D>(lowerUid);
            if (analysisModel.MapWeldPoints.TryGetValue(weldUniqueId, out IList<IPoint3D> value))
            {
                value.AddRange(pts);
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
            foreach (Node nd in nds)
            {
                analysisModel.Nodes.Remove(nd);
            }
        }

        /// <summary>
        /// Projects each node onto the plate's mid-plane (local Z = 0) and adds a new node for it.
        /// Output order follows the input.
        /// </summary>
        private void TransformToArea(IAnalysisModel analysisModel, IList<Node> rbeNodesEdgeLower, IMatrix44 lcsAreaPlate, IList<Node> rbeNodesEdgeArea)
        {
            for (int i = 0; i < rbeNodesEdgeLower.Count; i++)
            {
                Node node = rbeNodesEdgeLower[i];
                IPoint3D iPoint3D = lcsAreaPlate.TransformToLCS(new Point3D(node));
                iPoint3D.Z = 0.0;
                IPoint3D p = lcsAreaPlate.TransformToGCS(iPoint3D);
                Node item = AddNodeGeneratedReturned(p, analysisModel.Nodes);
                rbeNodesEdgeArea.Add(item);
            }
        }

        /// <summary>
        /// Material ids are set only when a weld material is mapped for weldUid. The property joins
        /// the model only for AnalysisModelK2. Every call takes a new property id.
        /// </summary>
        private void AddWeldPShell(IAnalysisModel analysisModel, Pshell pshell, double weldThickness, int weldUid)
        {
            double num = codeBridge.WeldClwFactor();
            pshell.Clw = num;
            pshell.Weld = true;
            pshell.BendingMomentInertiaRatio = 1.0;
            pshell.TransverseInertiaRatio = 0.8333;
            pshell.Thickness = weldThickness;
            pshell.ID = lastPropertyId++;
            if (mapMaterialsWld.TryGetValue(weldUid, out MaterialIso value))
            {
                pshell.IdMaterialBending = value.ID;
                pshell.IdMaterialMembrane = value.ID;
            }

            if (analysisModel is AnalysisModelK2 analysisModelK)
            {
                analysisModelK.Pshells.Add(pshell);
            }
        }

        /// <summary>
        /// Moves the nodes in place onto the X axis of the given LCS.
        /// </summary>
        private void AdaptToEdge(IMatrix44 lineEdgeSegmentLcs, IList<Node> nodes)
        {
            foreach (Node node in nodes)
            {
                IPoint3D iPoint3D = lineEdgeSegmentLcs.TransformToLCS(node);
                iPoint3D.Y = 0.0;
                iPoint3D.Z = 0.0;
                IPoint3D iPoint3D2 = lineEdgeSegmentLcs.TransformToGCS(iPoint3D);
                node.X = iPoint3D2.X;
                node.Y = iPoint3D2.Y;
                node.Z = iPoint3D2.Z;
            }
        }

        private void AddWeldElemPoints(double xx, double upHeightY, double lwHeightY, IList<IPoint3D> upper, IList<IPoint3D> lower)
        {
            IPoint3D item = new Point3D(xx, upHeightY, 0.0);
            IPoint3D item2 = new Point3D(xx, lwHeightY, 0.0);
            upper.Add(item);
            lower.Add(item2);
        }

        /// <summary>
        /// For each pair of weld nodes, two reference nodes are made at the quarter and
        /// three-quarter points and dropped to local Z = 0. Example: nodes at X 0 and 0.02 give
        /// 0.005 and 0.015. An even input count yields the same number of nodes.
        /// </summary>
        private void AddRbeNodesEdge(IAnalysisModel analysisModel, IMatrix44 lcsEdgePlate, IList<Node> upperUid, IList<Node> rbeNodesEdge)
        {
            for (int i = 0; i < upperUid.Count - 1; i += 2)
            {
                Node node = upperUid[i];
                Node node2 = upperUid[i + 1];
                IPoint3D iPoint3D = lcsEdgePlate.TransformToLCS(new Point3D(node));
                IPoint3D point = lcsEdgePlate.TransformToLCS(new Point3D(node2));
                IPoint3D iPoint3D2 = GeomOperation.GetLinearPoint(iPoint3D, point, 0.25);
                iPoint3D2.Z = 0.0;
                IPoint3D p = lcsEdgePlate.TransformToGCS(iPoint3D2);
                Node item = AddNodeGeneratedReturned(p, analysisModel.Nodes);
                rbeNodesEdge.Add(item);
                IPoint3D iPoint3D3 = GeomOperation.GetLinearPoint(iPoint3D, point, 0.75);
                iPoint3D3.Z = 0.0;
                IPoint3D p2 = lcsEdgePlate.TransformToGCS(iPoint3D3);
                Node item2 = AddNodeGeneratedReturned(p2, analysisModel.Nodes);
                rbeNodesEdge.Add(item2);
            }
        }

        /// <summary>
        /// Same as AddRbeNodesEdge, but each node is then also projected onto the area plate's
        /// mid-plane.
        /// </summary>
        private void AddRbeNodesArea(IAnalysisModel analysisModel, IMatrix44 lcsEdgePlate, IMatrix44 lcsAreaPlate, IList<Node> lowerUid, IList<Node> rbeNodes)
        {
            for (int i = 0; i < lowerUid.Count - 1; i += 2)
            {
                Node node = lowerUid[i];
                Node node2 = lowerUid[i + 1];
                IPoint3D iPoint3D = lcsEdgePlate.TransformToLCS(new Point3D(node));
                IPoint3D point = lcsEdgePlate.TransformToLCS(new Point3D(node2));
                IPoint3D iPoint3D2 = GeomOperation.GetLinearPoint(iPoint3D, point, 0.25);
                iPoint3D2.Z = 0.0;
                IPoint3D iPoint3D3 = lcsEdgePlate.TransformToGCS(iPoint3D2);
                iPoint3D3 = lcsAreaPlate.TransformToLCS(iPoint3D3);
                iPoint3D3.Z = 0.0;
                iPoint3D3 = lcsAreaPlate.TransformToGCS(iPoint3D3);
                Node item = AddNodeGeneratedReturned(iPoint3D3, analysisModel.Nodes);
                rbeNodes.Add(item);
                IPoint3D iPoint3D4 = GeomOperation.GetLinearPoint(iPoint3D, point, 0.75);
                iPoint3D4.Z = 0.0;
                IPoint3D iPoint3D5 = lcsEdgePlate.TransformToGCS(iPoint3D4);
                iPoint3D5 = lcsAreaPlate.TransformToLCS(iPoint3D5);
                iPoint3D5.Z = 0.0;
                iPoint3D5 = lcsAreaPlate.TransformToGCS(iPoint3D5);
                Node item2 = AddNodeGeneratedReturned(iPoint3D5, analysisModel.Nodes);
                rbeNodes.Add(item2);
            }
        }

        /// <summary>
        /// Both nodes of each weld pair are tied to the matching pair of reference nodes. The loop
        /// runs to the shorter list, whose count is expected to be even.
        /// </summary>
        private void AddRbe3LinksEdge(IList<Node> rbeNodes, IList<Node> lowerUid, IAnalysisModel analysisModel, IList<IRbe3> addRebs = null)
        {
            int val = lowerUid.Count;
            int val2 = rbeNodes.Count;
            int num = Math.Min(val2, val);
            for (int i = 0; i < num; i += 2)
            {
                AddRbe3LinksUnity(analysisModel, lowerUid[i].Id, rbeNodes[i].Id, rbeNodes[i + 1].Id, "123456", addRebs);
                AddRbe3LinksUnity(analysisModel, lowerUid[i + 1].Id, rbeNodes[i].Id, rbeNodes[i + 1].Id, "123456", addRebs);
            }
        }

        /// <summary>
        /// One RBE3 per dependent node, with two independent nodes of equal weight 1 over all six
        /// components. IDs come from the shared 1D element counter.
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
        /// Returns 1 for an empty model, otherwise the last element's ID plus 1. This relies on the
        /// last element holding the highest ID.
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
