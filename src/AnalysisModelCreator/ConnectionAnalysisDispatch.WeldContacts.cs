/*
 * Builds the weld part of a finite element connection model: nonlinear weld materials, gap
 * elements across welds, and RBE3 links that tie weld-line nodes to the plate mesh. Contact welds
 * are split by placement: free-vector welds are linked edge to edge in both directions, and the
 * others edge to area. For each node on a weld edge segment, a unit point load is put on the plate
 * region through AnalysisFreeLoad, and the returned node weights drive an RBE3 at a new node,
 * which a gap element joins to the original node. The shared counters lastPropertyId and
 * lastElemen1DId hand out ids, and drivedPoints with SetDependencies record each driven node.
 */
using AnalysisModel;
using AnalysisModelCreator;
using AnalysisModelCreatorConnection;
using CI;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using WelmeVan;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Find the points in plate 1 that face the plate2 edge.
        /// </summary>
        /// <param name="lcsRegion">Plate1 Lcs</param>
        /// <param name="lcsEdge">Lcs plate2</param>
        /// <param name="region3D">Plate1 model</param>
        /// <param name="weldedPoints">Line weld points</param>
        /// <returns>Element welded</returns>
        private IList<IPoint3D> GetPointsInside(Matrix44 lcsRegion, Matrix44 lcsEdge, IRegion3D region3D, double thickness, IList<IPoint3D> weldedPoints)
        {
            // weldedPoints are read in lcsRegion local coordinates: each endpoint is taken to
            // global coordinates and then back into the plate 2D plane, so only the weld's first
            // and last points shape the clipped line.
            IList<IPoint3D> newWeldedPoints = new List<IPoint3D>();
            IPoint3D first = lcsRegion.TransformToGCS(weldedPoints.First());
            IPoint3D last = lcsRegion.TransformToGCS(weldedPoints.Last());
            IPolyLine2D weldedLineInPlate1 = new PolyLine3D(new List<ISegment3D> { new LineSegment3D(first, last) }).ConvertTo2D(lcsRegion);
            IPolyLine2D edgePlate1 = region3D.Outline.ConvertTo2D(lcsRegion);
            ClipperController clipper = new ClipperController(5.0, 1e8, false);
            clipper.Clear();
            var offsets = new OffsetController(5.0, 1e8, false);
            // Offsets the plate outline by 1e-8 to get closed polygons that the weld line can be
            // clipped against.
            var pieces = offsets.BuildOffset(edgePlate1, 1e-8, ClipperLib.JoinType.jtMiter, ClipperLib.EndType.etClosedPolygon, 0, false, 5.0);
            clipper.Add(weldedLineInPlate1, ClipperLib.PolyType.ptSubject);
            clipper.Add(pieces, ClipperLib.PolyType.ptClip);
            // The intersection keeps the part of the weld line that lies inside the plate outline.
            var solution = clipper.IntersectionPolygons();
            if (solution != null && solution.Any())
            {
                IPolygon2D offsetIntesectRegion = solution.FirstOrDefault();
                // Only the first and last vertices of the first result polygon are kept, with Z
                // set to 0, so the points sit on the region plane in local coordinates.
                newWeldedPoints.Add(new Point3D(offsetIntesectRegion.FirstOrDefault().X, offsetIntesectRegion.FirstOrDefault().Y, 0));
                newWeldedPoints.Add(new Point3D(offsetIntesectRegion.Last().X, offsetIntesectRegion.Last().Y, 0));
            }
            else
            {

                // With no clipping result, the fallback keeps each original point whose plane
                // projection is not reported as lying on the region outline.
                foreach (var welded3DPoint in weldedPoints)
                {
                    IPoint3D pointPlane = new Point3D(welded3DPoint.X, welded3DPoint.Y, 0);
                    IPoint3D pointOnPlate2 = lcsRegion.TransformToGCS(pointPlane);

                    if (GeomOperation.IsPointOn(region3D, pointOnPlate2, 0.0001) != IntersectionResults.onSegment)
                    {
                        newWeldedPoints.Add(welded3DPoint);
                    }
                }
            }

            // With fewer than two points, the list is returned as it is, so it may be empty or
            // hold a single point.
            if (newWeldedPoints.Count > 1)
            {
                IPoint3D newFirst = lcsRegion.TransformToGCS(newWeldedPoints.First());
                IPoint3D newLast = lcsRegion.TransformToGCS(newWeldedPoints.Last());

                IPoint3D firstTransform = lcsEdge.TransformToLCS(newFirst);
                IPoint3D lastTransform = lcsEdge.TransformToLCS(newLast);

                // If an endpoint lies within 0.51 of the thickness from the edge plate plane
                // (local Z near 0 in lcsEdge), the other endpoint's Z is reset from it. Example
                // with thickness 10: first.Z = 2 and last.Z = -10 lie on opposite sides (product
                // -20), so last.Z becomes -2; with last.Z = 8 the product is positive, so last.Z
                // becomes 2.02.
                if (firstTransform.Z.IsEqual(0, thickness * 0.51))
                {
                    double sign = lastTransform.Z * firstTransform.Z;
                    lastTransform.Z = sign < 0 ? -firstTransform.Z : firstTransform.Z * 1.01;
                }
                else if (lastTransform.Z.IsEqual(0, thickness * 0.51))
                {
                    double sign = lastTransform.Z * firstTransform.Z;
                    firstTransform.Z = sign < 0 ? -lastTransform.Z : lastTransform.Z * 1.01;
                }

                // The adjusted endpoints go from the edge frame to global coordinates and then
                // into the plate 1 frame, so the result matches the frame of the input points.
                IPoint3D newFirstGCS = lcsEdge.TransformToGCS(firstTransform);
                IPoint3D newLastGCS = lcsEdge.TransformToGCS(lastTransform);

                IPoint3D newFirstTransformPlt1 = lcsRegion.TransformToLCS(newFirstGCS);
                IPoint3D newLastTransformPlt1 = lcsRegion.TransformToLCS(newLastGCS);

                newWeldedPoints.Clear();
                newWeldedPoints.Add(newFirstTransformPlt1);
                newWeldedPoints.Add(newLastTransformPlt1);
            }

            return newWeldedPoints;
        }

        /// <summary>
        /// Returns two points, plus first and then minus, spread along the edge plate normal
        /// (lcsEdge Z) around segPoint and expressed in lcsArea local coordinates.
        /// </summary>
        private IList<IPoint3D> SpreadWeldToPoints(Matrix44 lcsArea, Matrix44 lcsEdge, IPoint3D segPoint, double plateEdgeThickness, double plateAreaThickness, double weldThickness, RodWeldEdge rodWeldEdge)
        {
            // Fillet welds add three terms: each plate thickness times its mesh setup factor, and
            // the weld thickness divided by 0.707 and then scaled by the throat factor.
            double tEdgePlate = plateEdgeThickness * meshSetup.FilletWeldSpreadingAreaEdgePlate;
            double tAreaPlate = plateAreaThickness * meshSetup.FilletWeldSpreadingAreaSurfacePlate;
            double tWeldThickness = weldThickness / 0.707 * meshSetup.FilletWeldSpreadingAreaThroatTh;
            // A zero or negative weld thickness switches to the butt weld factors and drops the
            // weld term.
            if (weldThickness <= 0)
            {
                tEdgePlate = plateEdgeThickness * meshSetup.ButtWeldSpreadingAreaEdgePlate;
                tAreaPlate = plateAreaThickness * meshSetup.ButtWeldSpreadingAreaSurfacePlate;
                tWeldThickness = 0;
            }

            double T = tEdgePlate + tAreaPlate + tWeldThickness;

            IPoint3D spreadPointPlus = lcsEdge.TransformToLCS(segPoint);
            IPoint3D spreadPointMinus = lcsEdge.TransformToLCS(segPoint);
            // The spread is uneven for rod edges. Example with T = 12: on the upper rod edge plus
            // goes +12 and minus goes -4; on the lower edge plus goes +4 and minus goes -12; a
            // weld in a plate hole gets ±12. For any other RodWeldEdge value both points stay at
            // segPoint.
            if (rodWeldEdge == RodWeldEdge.upperRodPlateEdge)
            {
                spreadPointPlus.Z += T;
                spreadPointMinus.Z -= T / 3;
            }

            if (rodWeldEdge == RodWeldEdge.lowerRodPlateEdge)
            {
                spreadPointPlus.Z += T / 3;
                spreadPointMinus.Z -= T;
            }

            if (rodWeldEdge == RodWeldEdge.notRodWeldInPlateHole)
            {
                spreadPointPlus.Z += T;
                spreadPointMinus.Z -= T;
            }

            IPoint3D gcsPointPlus = lcsEdge.TransformToGCS(spreadPointPlus);
            IPoint3D gcsPointMinus = lcsEdge.TransformToGCS(spreadPointMinus);

            spreadPointPlus = lcsArea.TransformToLCS(gcsPointPlus);
            spreadPointMinus = lcsArea.TransformToLCS(gcsPointMinus);

            return new List<IPoint3D> { spreadPointPlus, spreadPointMinus };
        }

        /// <summary>
        /// Fills the three strengths from the welded items and the weld material; the callers use
        /// them for limit strain and weld data.
        /// </summary>
        private void WeldsMaterial(IWeld wld, out double steelMatMinFu, out double steelMatMaxFy, out double weldMatFu)
        {
            steelMatMinFu = AnalysisModelCreatorOperations.GetWeldedItemsMinFu(wld);
            steelMatMaxFy = AnalysisModelCreatorOperations.GetWeldedItemsMaxFy(wld);
            weldMatFu = AnalysisModelCreatorOperations.GetWeldMaterialFu(wld);
        }

        /// <summary>
        /// Adds one bilinear nonlinear material for each entry in mapMaterialsAdp, to both
        /// MaterialsNel and MaterialsNelWelds.
        /// </summary>
        private void AddWeldNonlinearMaterial(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            //save materials of weld
            double hardC = codeBridge.HardeningCoefficient(analysisModel.MeshSetupData.WeldKcoeffConstant);
            var mapWelds = connectionModel.Welds.Values.ToDictionary(g => g.UniqueId, g => g);
            foreach (var mat in mapMaterialsAdp)
            {
                // For a steel material, fu serves as the default for both the base and weld
                // strength; steelMatMaxFy stays 0 unless a weld with the material's key is found.
                double matFu = 0;
                double steelMatMaxFy = 0;
                double weldMatFu = 0;
                IMaterial materialAnalysis = mat.Value;
                if (materialAnalysis is IMatSteel mS)
                {
                    matFu = weldMatFu = mS.fu;
                }

                // A weld whose UniqueId matches the material key overrides all three strengths
                // with the welded items' values.
                if (mapWelds.TryGetValue(mat.Key, out IWeld wld))
                {
                    WeldsMaterial(wld, out matFu, out steelMatMaxFy, out weldMatFu);
                }

                // For high strength steel, judged from the welded items' maximum fy, the lower of
                // the general and high strength limit strains is used.
                double limitStrain = MaterialExtensions.IsHighStrengthSteel(steelMatMaxFy) ? Math.Min(meshSetup.LimitStrain, meshSetup.LimitPlasticStrainForHighStrengthSteel) : meshSetup.LimitStrain;
                IWeldData weldData = new WeldData();
                SetWeldData(wld, weldMatFu, matFu, ref weldData);

                // With design code 6 the weld length comes from the SNIP weld length helper and,
                // if one exists for this weld, replaces the length in the weld data.
                if (analysisModel.MeshSetupData.DesignCode == 6) //SNIP
                {
                    if (WeldHelperSNIP.GetWeldLengthsSNIP(connectionModel).TryGetValue(wld.UniqueId, out double wedLength))
                    {
                        weldData.Length = wedLength;
                    }
                }

                double weldSigmaLimit = codeBridge.WeldSigmaLimit(weldData);
                // The limit stress is the code's weld sigma limit scaled by the hardening
                // coefficient.
                double sigmaLimit = weldSigmaLimit * hardC;

                int idMaterial = materialAnalysis.Id;
                // A weld material id from mapMaterialsWld takes the place of the analysis material
                // id, so the nonlinearity attaches to that material.
                if (mapMaterialsWld.TryGetValue(mat.Key, out MaterialIso idMatNl))
                {
                    idMaterial = idMatNl.ID;
                }

                IMaterialNonlinearity weldMaterialBilinear = new MaterialNonlinearity();
                weldMaterialBilinear.ID = idMaterial;
                weldMaterialBilinear.WeldMat = true;
                LogHardeningAttributesIfUnusual(limitStrain, weldSigmaLimit, weldData.Fuw, hardC, "private void AddWeldMaterialAdpNEL");
                // Slope of the second branch: weldSigmaLimit * (1 - hardC) / limitStrain. Example:
                // 400, hardC 0.99 and limitStrain 0.05 give a hardening of 80 and a limit of 396.
                weldMaterialBilinear.Hardening = weldSigmaLimit * (1 - hardC) / limitStrain;
                weldMaterialBilinear.Limit = sigmaLimit;
                weldMaterialBilinear.Ucrit = meshSetup.StopAtLimitStrain;
                weldMaterialBilinear.Epmax = limitStrain;
                weldMaterialBilinear.Wsmax = codeBridge.WsMax(wld, sigmaLimit, limitStrain, weldSigmaLimit, matFu, weldMatFu);
                weldMaterialBilinear.Wtype = codeBridge.Wtype(wld);
                weldMaterialBilinear.WtypeC1 = codeBridge.WtypeC1(weldData);
                weldMaterialBilinear.WtypeC2 = codeBridge.WtypeC2(weldData);
                analysisModel.MaterialsNel.Add(weldMaterialBilinear);
                analysisModel.MaterialsNelWelds.Add(weldMaterialBilinear);
            }
        }

        /// <summary>
        /// Adds gap elements between the RBE3 reference node pairs stored for each contact weld;
        /// welds without stored pairs are skipped.
        /// </summary>
        public void AddCgapElementsToWeldsInContact(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            var welds = AnalysisModelCreatorOperations.WeldsWithContact(connectionModel.Welds.Values.ToList());
            foreach (var wld in welds)
            {
                if (wld == null)
                {
                    continue;
                }
                if (!weldPairedRbe3RefPoints.ContainsKey(wld.UniqueId))
                {
                    continue;
                }

                var counter = weldPairedRbe3RefPoints[wld.UniqueId].Count;
                var material = wld.Material;
                double dEOfMaterial = material.E;
                const double dGapStiffWeldScale = 100; // It give us best convergence
                // Stiffness is E * size / sqrt(2), times 100, split evenly over the pairs.
                // Example: E 210000, size 5 and 10 pairs give about 742462 * 100 / 10 ≈ 7424620
                // for each gap.
                double dStiff = 1 / Math.Sqrt(2) * dEOfMaterial * wld.Size;
                dStiff *= dGapStiffWeldScale;
                dStiff /= counter;
                foreach (var tuple in weldPairedRbe3RefPoints[wld.UniqueId])
                {
                    CreateGapElementIntoWeld(tuple.Item1, tuple.Item2, analysisModel, dStiff);
                }
            }
        }

        /// <summary>
        /// Only welds with the CONTACT flag get contact elements; free-vector placement goes to
        /// edge-edge linking and every other placement to edge-area linking.
        /// </summary>
        private void AddWeldElementsContactsEdge(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            foreach (var weldPair in connectionModel.Welds)
            {
                var wld = weldPair.Value;
                if (wld == null) continue;
                if (!wld.WeldType.HasFlag(WeldTypeCode.CONTACT)) continue;
                if (wld.Placement == WeldLinePlacemet.FreeVector)
                {
                    AddWeldElementsContactsEdgeEdge(wld, analysisModel);
                }
                else
                {
                    AddWeldElementsContactsEdgeArea(wld, analysisModel);
                }
            }
        }

        /// <summary>
        /// ConnectedParts[0] is the base plate and [1] the stock plate; the plate's related edge,
        /// when present, stands in for Line2 as the stock edge.
        /// </summary>
        private void AddWeldElementsContactsEdgeEdge(IWeld wld, IAnalysisModel analysisModel)
        {
            IPolyLine3D lineBase = wld.Geometry.Line1;

            IPolyLine3D edgeStock;
            if (wld.Geometry.RelatedPltEdge != null)
            {
                edgeStock = new PolyLine3D();
                edgeStock.Add(wld.Geometry.RelatedPltEdge);
            }
            else
            {
                edgeStock = wld.Geometry.Line2;
            }

            IPlate plateBase = wld.ConnectedParts[0] as IPlate;
            IPlate plateStock = wld.ConnectedParts[1] as IPlate;

            // Linking runs both ways: the base line nodes are tied into the stock plate mesh, then
            // the stock edge nodes into the base plate mesh, each with the other plate's LCS for
            // the midpoint step.
            AddWeldElementsContactsEdgeEdge(edgeStock, lineBase, plateStock, plateBase.LCS, analysisModel);
            AddWeldElementsContactsEdgeEdge(lineBase, edgeStock, plateBase, plateStock.LCS, analysisModel);
        }

        /// <summary>
        /// Returns early when the plate has no 2D elements or the load tool reports an error; the
        /// load tool is released on each return.
        /// </summary>
        private void AddWeldElementsContactsEdgeEdge(IPolyLine3D lineInPlate, IPolyLine3D lineEdge, IPlate plateArea,
            IMatrix44 lcsOpposite, IAnalysisModel analysisModel)
        {
            if (!analysisModel.MapStructuralElem2D.TryGetValue(plateArea.UniqueId, out IList<IFemElement2D> listElements2D))
            {
                return;
            }

            // The region nodes are moved into the plate frame so that unit loads placed later in
            // plate local coordinates can be spread onto the element nodes.
            IList<IPoint3D> regionPoints = GetRegionNodes(analysisModel, listElements2D);

            var transformedRegionPoints = CreateTransformedNodesForRegion(regionPoints, plateArea.Geometry);
            AnalysisFreeLoad analysisFreeLoad = new AnalysisFreeLoad(transformedRegionPoints, listElements2D, 2);

            if (analysisFreeLoad.GetErrNum() != 0)
            {
                analysisFreeLoad.ReleaseMem();
                return;
            }

            int counter = 0;
            foreach (var segPlate in lineEdge.Segments)
            {
                // Edge segments are paired by index with the segments of lineInPlate, so
                // lineInPlate must have at least as many segments as lineEdge.
                var areaSegnent = lineInPlate.Segments.ElementAt(counter++);

                var tl3Seg = segPlate;
                //LineSegment3D is ISegment3D and LineSegment3D is not it can be on line 
                //Also some kind of arcs can be in a plate it is a ISegment3D line going from arc 
                if (!analysisModel.MapLineNodes.ContainsKey(tl3Seg))
                {
                    // A segment not found as a key is matched against the map keys by
                    // TryGetSegmentOn; if none matches, the whole linking stops here.
                    tl3Seg = TryGetSegmentOn(segPlate, areaSegnent, analysisModel.MapLineNodes.Keys);
                    if (tl3Seg == null)
                    {
                        analysisFreeLoad.ReleaseMem();
                        return;
                    }
                }

                IMatrix44 lcsRegion = GeomOperation.MatrixRegion(plateArea.Geometry);

                // segmentFrame is the plate LCS moved to the segment start and turned about the
                // plate normal so that its X axis runs along the segment.
                Vector3D v2 = GeomOperation.GetVectorX(areaSegnent);
                double ang = GeomOperation.GetClockwiseAngle(plateArea.LCS.AxisX, v2, plateArea.LCS.AxisZ);
                IMatrix44 segmentFrame = new Matrix44(plateArea.LCS);
                segmentFrame.Origin = areaSegnent.StartPoint;
                segmentFrame.Rotate(ang, plateArea.LCS.AxisZ);
                // The sign of the side on which the plate lies next to the segment: 1 if a point
                // 0.01 along +Y from the midpoint is inside the outline, else -1; it stays 1 if no
                // midpoint is found.
                double iDectiveness = 1;
                IPoint3D center = null;
                if (GeomOperation.GetPointOnSegment(areaSegnent, 0.5, ref center))
                {
                    iDectiveness = GabPointInPlate(center, segmentFrame, plateArea.Geometry.Outline);
                }

                IList<IPoint3D> spredPoints = null;
                if (analysisModel.MapLineNodes.TryGetValue(tl3Seg, out spredPoints))
                {
                    //Each point is a driven of intersection line
                    foreach (var drivedByWeldLineSegmentNode in spredPoints)
                    {
                        // Each weld-line node is moved 1e-3 across the segment toward the plate
                        // side and dropped onto the plate plane, so the load point falls inside
                        // the plate rather than on its edge.
                        var pointInSegPlt = segmentFrame.TransformToLCS(drivedByWeldLineSegmentNode);
                        pointInSegPlt.Y += iDectiveness * 1e-3;
                        pointInSegPlt.Z = 0;
                        var pointInSegPltTransform = segmentFrame.TransformToGCS(pointInSegPlt);
                        var transformed = lcsRegion.TransformToLCS(pointInSegPltTransform);

                        double force = 1;
                        // A unit load at the point returns the weights of the plate nodes that
                        // carry it; if there are none, the node gets no RBE3 and no gap.
                        analysisFreeLoad.AddPointLoad(transformed, force, 2);
                        var dependencies = analysisFreeLoad.GetAnalysedLoad(2, 0.001);
                        if (dependencies.Any())
                        {
                            Node v = AddNodeGeneratedReturned(pointInSegPltTransform, analysisModel.Nodes);
                            bool addPoint = CreateWeldRBE3(v, dependencies, analysisModel);
                            if (addPoint)
                            {
                                // The node is recorded as driven only when an RBE3 was created for
                                // it.
                                this.drivedPoints.Add(v.Id);
                                SetDependencies(v.Id, dependencies);
                            }

                            // The gap joins the weld-line node to the new plate node, or the pair
                            // of midpoint nodes made between them.
                            var iSeg = SetNodesToMidle(drivedByWeldLineSegmentNode as Node, v, lcsOpposite, plateArea.LCS, analysisModel);
                            CreateGabElement(iSeg.Item1, iSeg.Item2, analysisModel);
                        }

                        // The load is cleared so that the next node's weights do not add to this
                        // one.
                        analysisFreeLoad.ResetAll(2);
                    }
                }
            }

            analysisFreeLoad.ReleaseMem();
        }

        /// <summary>
        /// Create RBE3 and offset new gab elements for node in node elements (Plate and rode)
        /// </summary>
        /// <param name="segNode">Node in plate2</param>
        /// <param name="gabNode">Node in rode center</param>
        /// <param name="lcs">Rode matrix (Where are the gab node)</param>
        /// <param name="gabLcs">Plate matrix (Where is the segnent node)</param>
        private Tuple<Node, Node> SetNodesToMidle(Node segNode, Node gabNode, IMatrix44 lcs, IMatrix44 gabLcs, IAnalysisModel analysisModel)
        {
            // Measures each node's offset from its own plane: segNode in gabLcs and gabNode in
            // lcs.
            IPoint3D gabInThisLcs = lcs.TransformToLCS(gabNode);
            IPoint3D segLine2ndPlate = gabLcs.TransformToLCS(segNode);

            // When segNode already lies in the gabLcs plane (within 1e-4), the original pair is
            // returned and no nodes or RBE3s are added.
            if (segLine2ndPlate.Z.IsEqual(0, 1e-4))
            {
                return new System.Tuple<Node, Node>(segNode, gabNode);
            }

            // Halving Z puts each new node halfway between the original node and its plane.
            // Example: a local Z of 6 becomes 3.
            segLine2ndPlate.Z = segLine2ndPlate.Z * 0.5;
            gabInThisLcs.Z = gabInThisLcs.Z * 0.5;

            IPoint3D newSegLineNode = gabLcs.TransformToGCS(segLine2ndPlate);
            IPoint3D newGabNode = lcs.TransformToGCS(gabInThisLcs);

            Node newSegLineNodeNode = AddNodeGeneratedReturned(newSegLineNode, analysisModel.Nodes);
            Node newGabNodeNode = AddNodeGeneratedReturned(newGabNode, analysisModel.Nodes);

            // Each new node gets an RBE3 with its original node as the single weight-1 dependency
            // on components 123456, and the ids come from lastElemen1DId.
            IRbe3 rbe3SegLine = new Rbe3();
            rbe3SegLine.ID = lastElemen1DId++;
            rbe3SegLine.GridNode = newSegLineNodeNode.Id;
            rbe3SegLine.AddWeight(segNode.Id, 1);
            rbe3SegLine.ComponentNumbers = "123456";
            analysisModel.Rbes3.Add(rbe3SegLine);

            IRbe3 rbe3GabLine = new Rbe3();
            rbe3GabLine.ID = lastElemen1DId++;
            rbe3GabLine.GridNode = newGabNodeNode.Id;
            rbe3GabLine.AddWeight(gabNode.Id, 1);
            rbe3GabLine.ComponentNumbers = "123456";
            analysisModel.Rbes3.Add(rbe3GabLine);

            return new Tuple<Node, Node>(newSegLineNodeNode, newGabNodeNode);
        }

        /// <summary>
        /// Returns 1 if a point 0.01 to the +Y side of segPoint in the segment frame, at Z 0, is
        /// inside the outline, and -1 otherwise, on the outline included.
        /// </summary>
        private double GabPointInPlate(IPoint3D segPoint, IMatrix44 areaSegnentLCS, IPolyLine3D polyLine3D)
        {
            double small = 0.01;

            IPoint3D pointInSegPlt = areaSegnentLCS.TransformToLCS(segPoint);
            IPoint3D pointInSegPltSmall = areaSegnentLCS.TransformToLCS(segPoint);
            pointInSegPlt.Z = 0;
            pointInSegPlt.Y = small;
            pointInSegPltSmall.Z = 0;
            pointInSegPltSmall.Y = -1 * small;
            IPoint3D pointInLcs = areaSegnentLCS.TransformToGCS(pointInSegPlt);
            IPoint3D pointInLcsM = areaSegnentLCS.TransformToGCS(pointInSegPltSmall);
            var r = GeomOperation.IsPointOn(polyLine3D, pointInLcs, 0.001, 0.0001, false);
            if (r == IntersectionResults.insideRegion)
            {
                return 1;
            }

            return -1;
        }

        /// <summary>
        /// Each call adds its own PGap property with a fixed closed stiffness and a CGap using it,
        /// with ids from the shared property and 1D element counters.
        /// </summary>
        private void CreateGabElement(Node segPoint, Node gabNode, IAnalysisModel analysisModel)
        {
            const double constStiff1 = 8.246680715673207e9;
            IPGap pgap = new PGap();
            pgap.ID = lastPropertyId++;
            pgap.KC = constStiff1;
            pgap.RO = 1e-8;
            analysisModel.PGaps.Add(pgap);

            ICGap cgap = new CGap();
            cgap.ID = lastElemen1DId++;
            cgap.IdBeginNode = segPoint.Id;
            cgap.IdEndNode = gabNode.Id;
            cgap.IdPhysicalType1D = pgap.ID;
            analysisModel.CGaps.Add(cgap);
        }

        /// <summary>
        /// CreateGapElementIntoWeld
        /// </summary>
        /// <param name="startPoint">First point of gap element</param>
        /// <param name="endNode">Second point of gap element</param>
        /// <param name="gapStiff">dStiff of gap element</param>
        private void CreateGapElementIntoWeld(Node startPoint, Node endNode, IAnalysisModel analysisModel, double gapStiff)
        {
            // Same as CreateGabElement, but the closed stiffness comes from the caller.
            IPGap pgap = new PGap();
            pgap.ID = lastPropertyId++;
            pgap.KC = gapStiff;
            pgap.RO = 1e-8;
            analysisModel.PGaps.Add(pgap);

            ICGap cgap = new CGap();
            cgap.ID = lastElemen1DId++;
            cgap.IdBeginNode = startPoint.Id;
            cgap.IdEndNode = endNode.Id;
            cgap.IdPhysicalType1D = pgap.ID;
            analysisModel.CGaps.Add(cgap);
        }

        /// <summary>
        /// Spreads a point onto the two nearest nodes of areaSegment's node list by linear
        /// interpolation along the segment X axis; the list stays empty if the segment has no nodes
        /// or the point lies beyond all of them.
        /// </summary>
        private IList<ForceInNode> LineToLineContact(IPoint3D segPoint, ISegment3D areaSegment, IMatrix44 areaSegmentLCS, IAnalysisModel analysisModel)
        {
            IList<ForceInNode> weightsToNodes = new List<ForceInNode>();
            if (!analysisModel.MapLineNodes.TryGetValue(areaSegment, out IList<IPoint3D> pointsInLine))
            {
                return weightsToNodes;
            }

            IPoint3D globalPointTransform = areaSegmentLCS.TransformToLCS(segPoint);
            // Clearing Y and Z projects the point onto the segment axis, leaving only its position
            // along the segment.
            globalPointTransform.Z = globalPointTransform.Y = 0.0;

            IPoint3D projectedGcsPoint = areaSegmentLCS.TransformToGCS(globalPointTransform);

            //Transform all points to lcs edge area position for better calc
            // LCS for transporm is areaSegment
            IList<double> pointsLine = new List<double>(pointsInLine.Count);
            foreach (var item in pointsInLine)
            {
                IPoint3D local = areaSegmentLCS.TransformToLCS(item);
                pointsLine.Add(local.X);
            }

            //find two points in line who is on the end and in the middle
            for (int i = 0; i < pointsLine.Count - 1; i++)
            {
                // The loop treats nodes as sorted by rising X; the first interval that matches the
                // point ends the search.
                var dand = pointsLine[i];
                var danD = pointsLine[i + 1];

                // A node within 1e-4 of the point takes the whole weight 1.
                if (dand.IsEqual(globalPointTransform.X, 1e-4))
                {
                    AddStiffForceImpouls(1, pointsInLine[i].Id, weightsToNodes);
                    break;
                }

                if (danD.IsEqual(globalPointTransform.X, 1e-4))
                {
                    AddStiffForceImpouls(1, pointsInLine[i + 1].Id, weightsToNodes);
                    break;
                }

                if (dand > globalPointTransform.X || globalPointTransform.X > danD)
                {
                    continue;
                }

                var D = danD - dand;
                var L1 = globalPointTransform.X - dand;

                // Weights fall linearly with distance. Example: nodes at X 0 and 10 with the point
                // at 3 give 0.7 to the first node and 0.3 to the second.
                var pL = (D - L1) / D;
                var pD = L1 / D;

                AddStiffForceImpouls(pL, pointsInLine[i].Id, weightsToNodes);
                AddStiffForceImpouls(pD, pointsInLine[i + 1].Id, weightsToNodes);
                break;
            }

            return weightsToNodes;
        }

        /// <summary>
        /// ConnectedParts[1] is taken as the edge plate and [0] as the area plate; the edge line is
        /// Line2, or the related plate edge when present, and nothing is added unless both parts
        /// are plates.
        /// </summary>
        private void AddWeldElementsContactsEdgeArea(IWeld wld, IAnalysisModel analysisModel)
        {
            IPolyLine3D edgeStock = wld.Geometry.Line2;

            IPolyLine3D linePlate1 = wld.Geometry.Line1;
            IPolyLine3D linePlate2 = wld.Geometry.Line2;
            if (wld.Geometry.RelatedPltEdge != null)
            {
                edgeStock = new PolyLine3D();
                edgeStock.Add(wld.Geometry.RelatedPltEdge);
            }

            //if we don't find any weld-plate pair then there will be no node connection
            IPlate plateEdge = wld.ConnectedParts[1] as IPlate;
            IPlate plateArea = wld.ConnectedParts[0] as IPlate;
            if (plateEdge is null || plateArea is null)
            {
                return;
            }

            AddWeldElementsContactsEdgeArea(edgeStock, plateArea, analysisModel);
        }

        /// <summary>
        /// Ties each node on the weld edge into the area plate's mesh, without the inward shift or
        /// midpoint nodes used by the edge-edge case.
        /// </summary>
        private void AddWeldElementsContactsEdgeArea(IPolyLine3D lineEdge, IPlate plateArea, IAnalysisModel analysisModel)
        {
            if (!analysisModel.MapStructuralElem2D.TryGetValue(plateArea.UniqueId, out IList<IFemElement2D> listElements2D))
            {
                return;
            }

            IList<IPoint3D> regionPoints = GetRegionNodes(analysisModel, listElements2D);

            var transformedRegionPoints = CreateTransformedNodesForRegion(regionPoints, plateArea.Geometry);
            AnalysisFreeLoad analysisFreeLoad = new AnalysisFreeLoad(transformedRegionPoints, listElements2D, 2);

            if (analysisFreeLoad.GetErrNum() != 0)
            {
                analysisFreeLoad.ReleaseMem();
                return;
            }

            foreach (var seg in lineEdge.Segments)
            {
                var segPlate = seg;

                var tl3Seg = segPlate;
                if (!analysisModel.MapLineNodes.ContainsKey(tl3Seg))
                {
                    // A segment not found as a key is matched by TryGetSegment; if none matches,
                    // the load tool is released and the rest of the edge is skipped.
                    tl3Seg = TryGetSegment(segPlate, analysisModel.MapLineNodes.Keys);
                    if (tl3Seg == null)
                    {
                        analysisFreeLoad.ReleaseMem();
                        return;
                    }
                }

                IMatrix44 lcs = GeomOperation.MatrixRegion(plateArea.Geometry);

                if (analysisModel.MapLineNodes.TryGetValue(tl3Seg, out IList<IPoint3D> nodePoints))
                {
                    foreach (var currentPoint in nodePoints)
                    {
                        //pointInRegion is transformed here. This is caused bu pointInRegion orientations to LCS orientation of Plate Area 
                        var pointInRegion = lcs.TransformToLCS(currentPoint);

                        double force = 1;
                        analysisFreeLoad.AddPointLoad(pointInRegion, force, 2);
                        IList<ForceInNode> dependencies = analysisFreeLoad.GetAnalysedLoad(2, 0.001);
                        // revert it back to calling function is using plane transformed points not plane axis points
                        if (dependencies.Any())
                        {
                            // The new node is the weld node projected onto the plate plane (local
                            // Z 0) and then taken back to global coordinates.
                            IPoint3D pointInRegionTransform = lcs.TransformToLCS(currentPoint);
                            pointInRegionTransform.Z = 0;
                            IPoint3D projectedGcsPoint = lcs.TransformToGCS(pointInRegionTransform);
                            Node v = AddNodeGeneratedReturned(projectedGcsPoint, analysisModel.Nodes);
                            bool addPoint = CreateWeldRBE3(v, dependencies, analysisModel);
                            if (addPoint)
                            {
                                this.drivedPoints.Add(v.Id);
                                SetDependencies(v.Id, dependencies);
                            }

                            // The gap runs straight from the original weld-line node to its
                            // projection on the plate.
                            CreateGabElement(currentPoint as Node, v, analysisModel);
                        }

                        analysisFreeLoad.ResetAll(2);
                    }
                }
            }

            analysisFreeLoad.ReleaseMem();
        }

        /// <summary>
        /// Links an arc segment point to neighbour plates found in the next and previous directions
        /// among the plates made from the arc.
        /// </summary>
        private void LinkArcs(LinkArcSegnent arcSegment, IAnalysisModel analysisModel)
        {
            IList<IPlate> nextPlates = NextArcPlates(arcSegment.UncoiledPlates, arcSegment.PlateArea);
            IList<IPlate> prevPlates = PrevArcPlates(arcSegment.UncoiledPlates, arcSegment.PlateArea);
            bool foundNext = false;
            bool foundPrevious = false;

            // A neighbour found through a matching arc segment is linked directly, and each
            // direction is tried on its own.
            if (TryGetArcSegment(nextPlates, arcSegment.PlateArea, arcSegment.SegPoint, out IPlate neighbPlate))
            {
                LinkArcs(neighbPlate, arcSegment.SegPoint, arcSegment.PlateArea.LCS, arcSegment.LinkType, analysisModel);
                foundNext = true;
            }
            if (TryGetArcSegment(prevPlates, arcSegment.PlateArea, arcSegment.SegPoint, out neighbPlate))
            {
                LinkArcs(neighbPlate, arcSegment.SegPoint, arcSegment.PlateArea.LCS, arcSegment.LinkType, analysisModel);
                foundPrevious = true;
            }

            // Only when neither direction yields an arc segment does it fall back to neighbours
            // found by intersection, passing the intersection point on to the link.
            if (!foundNext && !foundPrevious)
            {
                if (TryGetNeighb(nextPlates, arcSegment.PlateArea, arcSegment.SegPoint, out neighbPlate, out IPoint3D intersectPoint))
                {
                    LinkArcs(neighbPlate, arcSegment.SegPoint, intersectPoint, arcSegment.PlateArea.LCS, arcSegment.LinkType, analysisModel);
                }
                if (TryGetNeighb(prevPlates, arcSegment.PlateArea, arcSegment.SegPoint, out neighbPlate, out intersectPoint))
                {
                    LinkArcs(neighbPlate, arcSegment.SegPoint, intersectPoint, arcSegment.PlateArea.LCS, arcSegment.LinkType, analysisModel);
                }
            }
        }
    }
}
