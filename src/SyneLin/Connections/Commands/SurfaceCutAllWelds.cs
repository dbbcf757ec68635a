/*
 * Creates and repairs welds and bolt grids between beam plates in a connection model after cutting
 * operations. WeldBeams pairs plates of two beams and finds contact edges through
 * ToMissingWeldInfo. It turns each contact into weld geometry, either between two matching plate
 * edges or by projecting an edge of one plate onto the other and clipping it to that plate's
 * outline. The two ReconstructWelds methods copy welds that still point at old plates, delete
 * them, and recreate them on the replacing plates. All three weld paths end in CreateMissingWelds,
 * which adds the welds to the model and may swap Butt and Vertex types by a bounding-box test,
 * while ReconstructBolts_FromRemovedPlates rebuilds fastener grids whose plate has left the
 * modified beam.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using ClipperLib;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using StructuralModelTools.Helpers.ConnectionBasicTypesExtensions;
using StructuralModelTools.Helpers.SyneLin.Connections.Model.PlateBasicTypesExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
    /// <summary>
    /// Static helpers with no fields; the ClipperController passed to WeldBeams belongs to the
    /// caller and is cleared before each use.
    /// </summary>
    public static class SurfaceCutAllWelds
    {
        /// <summary>
        /// Records are built for every plate pair first and created in one pass at the end, so an
        /// exception for any pair stops the call before CreateMissingWelds adds anything. weldParam
        /// applies to plates that are not flanges and flangesWeldParam to flanges; a null
        /// parameter, or type None or BlockVertex, means no weld for that record.
        /// </summary>
        public static void WeldBeams(IConnectionModel model, IScriptExecutionContext context, IConnectedBeam modifiedBeam, IConnectedBeam cuttingBeam,
            IWeldDataParam weldParam, IWeldDataParam flangesWeldParam, ClipperController weldClipper,
            IEnumerable<(IPlate, IPlate)> beamsPlates_Tuples = null)
        {
            // Each record is (plate J, plate I, geometry, parameters, source info);
            // CreateMissingWelds passes the first two items to CreateWeld in that order.
            List<(IWeldable, IWeldable, WeldGeometry, WeldDataParam, MissingWeldInfo)> missingWelds_Info
                = new List<(IWeldable, IWeldable, WeldGeometry, WeldDataParam, MissingWeldInfo)>();

            IConnectedBeam[] BeamArr = new IConnectedBeam[] { modifiedBeam, cuttingBeam };
            // Plates of modifiedBeam come first, then those of cuttingBeam; this order decides
            // which plate is first in each generated pair.
            var beamsPlates = BeamArr.SelectMany(c => c.Plates.Values).ToList();

            ICollection<IWeld> welds = model.Welds.Values;
            ICollection<IFastenerGrid> fastenerGrids = model.FastenerGrids.Values;

            # region missingWelds_Info
            // Both tolerances are used only by ToMissingWeldInfo.
            double ptocc = 1e-5;
            double ptocc2line = 1e-5;

            if (!TemplatesTools.Exist(beamsPlates_Tuples))
            {
                // Without given pairs, every unordered pair of plates from different beams is
                // built. Example: plates [A1, A2, B1] give i = 0 and 1, candidates (A1,A2),
                // (A1,B1), (A2,B1), and the same-beam pair (A1,A2) is dropped. The guard on Count
                // keeps Enumerable.Range from receiving a count of -1 for an empty list, which
                // would throw. The query is lazy and runs when ToMissingWeldInfo enumerates it.
                beamsPlates_Tuples = Enumerable.Range(0, (beamsPlates.Count > 0) ? beamsPlates.Count - 1 : 0)
                        .Select(i => new { i, plateI = beamsPlates[i] })
                        .SelectMany(c => beamsPlates.Skip(c.i + 1), (c, j) => new { c, j })
                        .Where(c => c.c.plateI.Beam != c.j.Beam)
                        .Select(c => (c.c.plateI, c.j));
            }

            // ToList materialises the records so they can be read by index below.
            var missingWelds_Info_Partial = (beamsPlates_Tuples
                .ToMissingWeldInfo(ref welds,
                ref fastenerGrids,
                ptocc,
                ptocc2line,
                true
                ).ToList()
                );
            for (int i = 0; i < missingWelds_Info_Partial.Count(); i++)
            {
                var missingWeldInfo = missingWelds_Info_Partial[i];
                var plateI = missingWeldInfo.Plate1;
                var indexI = missingWeldInfo.Index1;
                var plateJ = missingWeldInfo.Plate2;
                var indexJ = missingWeldInfo.Index2;

                // Flanges are welded with flangesWeldParam, every other plate with weldParam.
                var weldParamI = plateI.IsFlange() ? flangesWeldParam : weldParam;

                // A null parameter is treated as WeldTypeCode.None, and None and BlockVertex skip
                // the record without producing a weld.
                WeldTypeCode typeCode2Weld = TemplatesTools.Exist(weldParamI) ? weldParamI.WeldType : WeldTypeCode.None;

                switch (typeCode2Weld)
                {
                case WeldTypeCode.None: continue;
                case WeldTypeCode.BlockVertex: continue;
                }
                // A ContourPart record keeps its type whatever the chosen parameter asks for, and
                // takes the edge-to-edge branch below.
                if (missingWeldInfo.WeldType == WeldTypeCode.ContourPart)
                {
                    typeCode2Weld = WeldTypeCode.ContourPart;
                }

                // A fresh WeldDataParam is filled so the caller's parameter object is not changed
                // when the type is overridden.
                WeldDataParam missingWeldParam = new WeldDataParam();

                missingWeldParam.AximuthRotation = weldParamI.AximuthRotation;
                missingWeldParam.WeldThroatThickness = weldParamI.WeldThroatThickness;
                missingWeldParam.WeldAngle = weldParamI.WeldAngle;
                missingWeldParam.WeldDimension = weldParamI.WeldDimension;
                missingWeldParam.WeldMyAxis = weldParamI.WeldMyAxis;
                missingWeldParam.WeldToeDelta = weldParamI.WeldToeDelta;
                missingWeldParam.WeldType = typeCode2Weld;

                var weldDataParam = missingWeldParam;

                var plateIEdges = PlateTools.GetIndexedEdges(plateI);

                var newWeldGeometry_Edges = new List<(IPolyLine3D, IPolyLine3D)>();

                IPolyLine3D polyLineProjected;

                // GetIndexedEdges yields (index, segment) pairs; FirstOrDefault returns (0, null)
                // when no index matches, which the check below treats as not found, while a real
                // edge 0 passes because its segment is set.
                var edge = plateIEdges.FirstOrDefault(c => c.Item1 == indexI);
                (int 
                    edgeI,
                    ISegment3D segmentEdge
                    ) = edge;
                if (edgeI == 0 && segmentEdge == null)
                {
                    throw new Exception("Cannot find edge");
                }

                // Plate I's edge as a one-segment polyline; it becomes the Points side of the weld
                // and may be replaced by a trimmed copy later.
                IPolyLine3D polyLineEdge = new PolyLine3D(new ISegment3D[] { edge.Item2 });

                if (missingWeldInfo.WeldType == WeldTypeCode.ContourPart)
                {
                    // For ContourPart the far side is the indexed edge of plate J as it stands,
                    // with no projection or clipping.
                    var edge_JClosest = PlateTools.GetIndexedEdges(plateJ).FirstOrDefault(c => c.Item1 == indexJ);
                    (edgeI, segmentEdge) = edge_JClosest;
                    if (edgeI == 0 && segmentEdge == null)
                    {
                        throw new Exception(string.Empty);
                    }

                    polyLineProjected = new PolyLine3D(new ISegment3D[] { edge_JClosest.Item2 });
                    newWeldGeometry_Edges.Add((polyLineEdge, polyLineProjected));
                }
                else
                {
                    // Otherwise each end of plate I's edge is cast along plate J's normal and
                    // intersected with plate J's surface, giving the edge's projection on plate J.
                    Vector3D projRay = plateJ.PlateSurface.Normal;

                    Point3D orig_posProj1 = edge.Item2.StartPoint.ToPoint3d();
                    Point3D orig_posProj2 = edge.Item2.EndPoint.ToPoint3d();

                    StraightLine ray1 = new StraightLine(ref orig_posProj1, ref projRay);
                    StraightLine ray2 = new StraightLine(ref orig_posProj2, ref projRay);

                    IPoint3D intersectionPlate_1 = plateJ.PlateSurface.IntersectionWith(ref ray1).ToIPoint3D();

                    IPoint3D intersectionPlate_2 = plateJ.PlateSurface.IntersectionWith(ref ray2).ToIPoint3D();

                    var intersectionT2Line = new LineSegment3D(intersectionPlate_1, intersectionPlate_2);

                    // Direction main
                    Vector3D vectorIntersection = intersectionT2Line.Vector();

                    polyLineProjected = new PolyLine3D(new ISegment3D[] { intersectionT2Line });

                    newWeldGeometry_Edges.Add((polyLineEdge, polyLineProjected));

                    var PointIntersectionResult1 = plateJ.Region.Outline.
                            ContainsPoint(intersectionPlate_1, 1e-5, 0.0001, false);

                    var PointIntersectionResult2 = plateJ.Region.Outline.
                        ContainsPoint(intersectionPlate_2, 1e-5, 0.0001, false);

                    // ContainsPoint results other than Outside and None count as on the plate, so
                    // points on the outline itself are accepted.
                    bool PointIntersectionBool_1 = (PointIntersectionResult1 != IntersectionResults.Outside &&
                                                    PointIntersectionResult1 != IntersectionResults.None)
                                                   ? true : false;
                    bool PointIntersectionBool_2 = (PointIntersectionResult2 != IntersectionResults.Outside &&
                                                    PointIntersectionResult2 != IntersectionResults.None)
                                                   ? true : false;

                    #region WeldStar 
                    // Only when a projected end falls off plate J is the projection clipped to
                    // plate J's outline and plate I's edge trimmed to match; otherwise the single
                    // unclipped pair is kept.
                    if (!PointIntersectionBool_1 || !PointIntersectionBool_2)
                    {
                        // 2D has some implementations, but still i need to do 3D Coordinate System
                        var posIntersectionPlate_1 = plateJ.CoordSystem.
                                FromWorld(intersectionPlate_1);
                            
                        var posIntersectionPlate_2 = plateJ.CoordSystem.
                                FromWorld(intersectionPlate_2);

                        // Both projected points lie on plate J's surface, so in its local system
                        // only X and Y are kept, and the two points form a two-vertex subject
                        // path.
                        var T2Polygon = new Polygon2D(new System.Windows.Point[] {  new System.Windows.Point(posIntersectionPlate_1.X, posIntersectionPlate_1.Y),
                                                                                    new System.Windows.Point(posIntersectionPlate_2.X, posIntersectionPlate_2.Y)});


                        // Plate J's outer outline in the same local system; openings take no part
                        // in the clip.
                        var rawPlate = plateJ.Region.Outline.ToPolyLine2D(plateJ.CoordSystem);

                        // The controller is reused across records and calls, so earlier paths must
                        // be cleared or they would take part in this clip.
                        weldClipper.Clear();
                        weldClipper.AddPath(T2Polygon, PolyType.ptSubject);
                        weldClipper.AddPath(rawPlate, PolyType.ptClip);

                        // Each returned polygon is a piece of the projected segment kept by the
                        // outline, and each becomes its own weld below.
                        List<IPolygon2D> clippedPlates = weldClipper.Execute().ToList();


                        if (clippedPlates.Count() > 0)
                        {
                            newWeldGeometry_Edges.Clear();
                            // Debug drawing only: subject in red, outline in blue, first clipped
                            // piece in cyan.
                            Geom2DDebug.Add(T2Polygon, Geom2DDebug.Red);
                            Geom2DDebug.Add(rawPlate, Geom2DDebug.Blue);
                            Geom2DDebug.Add(clippedPlates[0], Geom2DDebug.Cyan);

                            for (int k = 0; k < clippedPlates.Count(); k++)
                            {
                                // Pieces go back to world coordinates through plate J's system;
                                // the cast yields null if ConvertTo3D returns another polyline
                                // type.
                                polyLineProjected = GeometryTools.ConvertTo3D(clippedPlates[k], plateJ.CoordSystem) as PolyLine3D;
                                newWeldGeometry_Edges.Add((polyLineEdge, polyLineProjected));
                            }
                        }
                        else
                        {
                            // An empty clip means no part of the projected edge lies over plate J,
                            // so no weld geometry can be formed.
                            throw new Exception(string.Empty);
                        }

                        for (int n = 0; n < newWeldGeometry_Edges.Count(); n++)
                        {
                            var geometryItem = newWeldGeometry_Edges[n];

                            // Only the first segment of each piece is used, so its direction
                            // defines both planes.
                            var lineSegmentI = geometryItem.Item2[0] as LineSegment3D;
                            vectorIntersection = lineSegmentI.Vector();

                            Plane3D intersectionPlaneI = new Plane3D();
                            intersectionPlaneI.PointOnPlane = lineSegmentI.EndPoint.ToPoint3d();
                            intersectionPlaneI.NormalVector = vectorIntersection;

                            Plane3D intersectionPlaneJ = new Plane3D();
                            intersectionPlaneJ.PointOnPlane = lineSegmentI.StartPoint.ToPoint3d();
                            intersectionPlaneJ.NormalVector = vectorIntersection;

                            // A plane that misses the edge gives a NaN point, which leads to the
                            // exception below.
                            Point3D interSegment = intersectionPlaneI.IntersectionWith(edge.Item2 as LineSegment3D);
                            Point3D interSegment2 = intersectionPlaneJ.IntersectionWith(edge.Item2 as LineSegment3D);


                            // if there is a none point, takes the closest point
                            if (!interSegment.IsNaN() && !interSegment2.IsNaN())
                            {
                                // Both points exist; their relative positions along plate I's edge
                                // decide whether they are snapped.
                                var edgeStart = edge.Item2.StartPoint.ToPoint3d();
                                var edgeEnd = edge.Item2.EndPoint.ToPoint3d();

                                var dist1i = MathTools.GetRelativePosition(ref edgeStart, ref edgeEnd, ref interSegment);
                                var dist2i = MathTools.GetRelativePosition(ref edgeStart, ref edgeEnd, ref interSegment2);

                                // A flag is true when the relative position from MathTools lies
                                // between -1 and 1 with 1e-6 tolerance; the two ranges checked
                                // together cover that span.
                                bool areParallel1 = MathTools.IsInRange(0d, 1d, dist1i, 1e-6) || MathTools.IsInRange(-1d, 0d, dist1i, 1e-6);
                                bool areParallel2 = MathTools.IsInRange(0d, 1d, dist2i, 1e-6) || MathTools.IsInRange(-1d, 0d, dist2i, 1e-6);

                                var polyLineEdgeArr = new IPoint3D[] { edge.Item2.StartPoint, edge.Item2.EndPoint };
                                
                                // A point outside that span is replaced by an edge endpoint equal
                                // to it within 1e-5; if neither endpoint is that close, the point
                                // stays as computed.
                                if (!areParallel1)
                                {
                                    var closestPoint = polyLineEdgeArr.FirstOrDefault(c => c.IsEqual(interSegment.ToIPoint3D(), 1e-5));
                                    
                                    if (closestPoint != null)
                                    {
                                        interSegment = closestPoint.ToPoint3d();
                                    }
                                }
                                if (!areParallel2)
                                {
                                    var closestPoint = polyLineEdgeArr.FirstOrDefault(c => c.IsEqual(interSegment2.ToIPoint3D(), 1e-5));
                                    
                                    if (closestPoint != null)
                                    {
                                        interSegment2 = closestPoint.ToPoint3d();
                                    }
                                }

                                // The trimmed edge runs from the point facing the piece's end to
                                // the one facing its start.
                                LineSegment3D auxLineSegment = new LineSegment3D();
                                auxLineSegment.StartPoint = interSegment.ToIPoint3D();
                                auxLineSegment.EndPoint = interSegment2.ToIPoint3D();

                                polyLineEdge = new PolyLine3D(new ISegment3D[] { auxLineSegment });
                                var auxItem = (polyLineEdge, geometryItem.Item2);

                                // Only this pair's edge is replaced; other pieces keep their own
                                // trimmed edges.
                                newWeldGeometry_Edges[n] = auxItem;
                                continue;
                            }

                            // Reached when either plane misses plate I's edge, for example when
                            // the edge lies parallel to both planes.
                            throw new Exception("Are Parallel or intersection not found");
                        }
                    }
                    #endregion
                }

                for (int m = 0; m < newWeldGeometry_Edges.Count(); m++)
                {
                    (polyLineEdge, polyLineProjected) = newWeldGeometry_Edges[m];

                    Vector3D vectorEdgePreProj = polyLineEdge[0].Vector();

                    Vector3D vectorEdgeProj = polyLineProjected[0].Vector();
                    
                    // When an edge and its partner point the same way (angle within 1e-10 degrees
                    // of zero), CurveCenter is reversed. In the unclipped case the projection has
                    // the edge's direction and is reversed here; trimmed pairs already run
                    // opposite and are kept as they are.
                    if (Vector3D.AngleBetween(vectorEdgePreProj, vectorEdgeProj).ApproxEqual(0d, 1e-10))
                    {
                        polyLineProjected = polyLineProjected.IInverted();
                    }

                    // Points holds plate I's edge and CurveCenter the matching line on plate J.
                    WeldGeometry weldGeometryItem = new WeldGeometry();
                    weldGeometryItem.CurveCenter = polyLineProjected;
                    weldGeometryItem.Points = polyLineEdge;

                    // Plate J is stored first, so it becomes the first weldable of the created
                    // weld.
                    missingWelds_Info.Add((plateJ, plateI, weldGeometryItem, weldDataParam, missingWeldInfo));
                }
            }
            #endregion

            // Nothing is written to the model until every record has been built.
            CreateMissingWelds(missingWelds_Info, model, context, modifiedBeam);
        }

        #region AutomaticWeldAssign
        /// <summary>
        /// For each pair (i1, i2), welds on i2 that list i2 as their second weldable and whose
        /// BIMId differs from context.BimIdMode are moved to i1 when FindParallelSegment reports,
        /// through cosAngTol, a value within 1e-6 of zero against i1's outline. A moved weld keeps
        /// its first weldable, geometry and sizes, and is deleted and recreated.
        /// </summary>
        public static void ReconstructWelds_MadeByPreviousCutOperations(List<(IPlate, IPlate)> newPlatePairs,
            IConnectionModel model, IScriptExecutionContext context,
            IConnectedBeam modifiedBeam)                
        {
            // Passed by reference to FindParallelSegment, which writes the value tested after each
            // call.
            double cosAngTol = 0;

            if (TemplatesTools.Exist(modifiedBeam) && newPlatePairs.Count() != 0)
            {
                var elements = new List<IWeld>();

                var missingWelds_info = new List<(IWeldable, IWeldable, WeldGeometry, WeldDataParam, MissingWeldInfo)>();

                for (int i = 0; i < newPlatePairs?.Count(); i++)
                {
                    IPlate i1 = newPlatePairs[i].Item1;
                    IPlate i2 = newPlatePairs[i].Item2;

                    var refSurface = i1.Region.Outline.Segments;

                    var weldableEdges = i2.Welds;

                    for (int j = 0; j < weldableEdges.Count(); j++)
                    {
                        var weldIJ = weldableEdges[j];
                                                
                        // Welds whose BIMId equals context.BimIdMode are left untouched.
                        if (weldIJ.BIMId != context.BimIdMode)
                        {
                            var plateI = weldIJ.Weldables[0];

                            if (weldIJ.Weldables[1] == i2)
                            {
                                // Line through the first segment of the weld's Points, matched
                                // against i1's outline segments.
                                StraightLine seg = new StraightLine(weldIJ.Geometry.Points[0]);

                                ISegment3D parallelSegment = refSurface.FindParallelSegment(seg, ref cosAngTol, 1e-6);

                                // Only the magnitude is tested, so a value near zero of either
                                // sign qualifies.
                                cosAngTol = Math.Abs(cosAngTol);

                                if (cosAngTol.IsZero(1e-6))
                                {
                                    var weldingParameters = weldIJ.Param as IWeldDataParam;

                                    // Welds of type None are not rebuilt.
                                    if (weldingParameters.WeldType != WeldTypeCode.None)
                                    {
                                        (WeldDataParam missingWeldDataParamI, WeldGeometry newWeldGeometryI) = CopyWeld(weldingParameters, weldIJ);
                                        // CopyWeld took the type from the weld; this replaces it
                                        // with the parameter's type.
                                        missingWeldDataParamI.WeldType = weldingParameters.WeldType;

                                        // The old weld is queued for deletion rather than deleted
                                        // inside the scan.
                                        elements.Add(weldIJ);

                                        MissingWeldInfo missingWeldI = new MissingWeldInfo();
                                        missingWeldI.WeldType = missingWeldDataParamI.WeldType;

                                        // The new weld joins the old first weldable to i1 in place
                                        // of i2.
                                        missingWelds_info.Add((plateI, i1, newWeldGeometryI, missingWeldDataParamI, missingWeldI));
                                    }
                                }
                            }
                        }
                    }
                }

                // Old welds are removed before CreateMissingWelds adds their copies.
                foreach (var missingWeldInfo in elements)
                {
                    model.DeleteWeld(missingWeldInfo);
                }

                CreateMissingWelds(missingWelds_info, model, context, modifiedBeam);
            }
        }

        /// <summary>
        /// Scans welds of each pair's second plate and moves them in two cases. If the weld's
        /// second plate belongs to modifiedBeam and its first plate is still in the model, the weld
        /// moves to the modifiedBeam plate owning an outline or opening segment equal to the weld's
        /// first Points segment, provided a model weld with that segment exists and that plate
        /// differs. If the second plate has no beam and the weld's centre line leaves its first
        /// plate but lies on the pair's first plate, the weld moves to that plate.
        /// </summary>
        public static void ReconstructWelds_FromPlateMyWelds(List<(IPlate, IPlate)> newPlatePairs,
            IConnectionModel model, IScriptExecutionContext context,
            IConnectedBeam modifiedBeam)
        {
            if (TemplatesTools.Exist(modifiedBeam) && newPlatePairs.Count() != 0)
            {
                // Each plate of modifiedBeam appears twice in the search list, once with its
                // outline segments and once with its opening segments; Union removes only entries
                // equal as tuples.
                var beamPlatessBr = modifiedBeam?.Plates?.Values
                        .Select(c => (c, c.Region));

                var missingPlateMyWelds = beamPlatessBr
                        .Select(c => (c.Item1, c.Item2.Outline.Segments.AsEnumerable()));

                var missingPlateOpeningWelds = beamPlatessBr
                    .Select(c => (c.Item1, c.Item2.Openings
                        .SelectMany(o => o.Segments)));

                var missingPlateMyWeldsLenght = missingPlateMyWelds
                    .Union(missingPlateOpeningWelds);

                var platePairFlat = newPlatePairs.Select(c => c.Item2);

                var missingPlatePreWelds = platePairFlat?
                    .Select(c => (c, c.Welds));

                if (!missingPlatePreWelds.Any())
                {
                    return;
                }

                // The model's welds, searched below for any weld whose first Points segment equals
                // the one being moved.
                ICollection<IWeld> preWelds = model.Welds.Values;

                var elements = new List<IWeld>();
                var missingWelds_info = new List<(IWeldable, IWeldable, WeldGeometry, WeldDataParam, MissingWeldInfo)>();

                foreach (var missingPlatePreWeld in missingPlatePreWelds)
                {
                    foreach (var weldItem in missingPlatePreWeld.Item2)
                    {
                        var weldingParameters = weldItem.Param as IWeldDataParam;

                        if (weldingParameters.WeldType != WeldTypeCode.None)
                        {
                            var weldI = weldItem.Weldables[1] as IPlate;
                            var weldJ = weldItem.Weldables[0] as IPlate;

                            if (weldI?.Beam == modifiedBeam &&
                                model.Plates.Values.Contains(weldJ))
                            {
                                var segA = weldItem.Geometry.Points[0];

                                var plateWithEdge = missingPlateMyWeldsLenght
                                    .FirstOrDefault(c => c.Item2.Any(seg => seg.IsEqual(segA, 1e-6)));

                                // FirstOrDefault on the tuple gives (null, null) when no plate
                                // owns the segment, which this check rules out.
                                if (plateWithEdge.Item1 != null || plateWithEdge.Item2 != null)
                                {
                                    if (TemplatesTools.Exist(preWelds.FirstOrDefault(c => c.Geometry.Points[0].IsEqual(segA, 1e-6))) &&
                                        plateWithEdge.Item1 != weldI)
                                    {
                                        (WeldDataParam missingWeldDataParamI, WeldGeometry newWeldGeometryI) = CopyWeld(weldingParameters, weldItem);

                                        elements.Add(weldItem);

                                        MissingWeldInfo missingWeldI = new MissingWeldInfo();
                                        missingWeldI.WeldType = missingWeldDataParamI.WeldType;

                                        // The recreated weld joins the old first plate to the
                                        // modifiedBeam plate that owns the edge.
                                        missingWelds_info.Add((weldJ, plateWithEdge.Item1, newWeldGeometryI, missingWeldDataParamI, missingWeldI));
                                    }
                                }
                            }
                            else if (TemplatesTools.Exist(weldI))
                            {
                                if (weldI.Beam == null)
                                {
                                    // Finds the pair whose second plate is the weld's first plate;
                                    // (null, null) means there is none.
                                    var plateWithEdge2 = newPlatePairs.FirstOrDefault(c => c.Item2 == weldJ);
                                    if (plateWithEdge2.Item1 != null || plateWithEdge2.Item2 != null)
                                    {
                                        // IsSegmentOnPlate tests the first segment of the centre
                                        // line against each plate's outline.
                                        if (!IsSegmentOnPlate(weldItem.Geometry.CurveCenter[0], weldJ))
                                        {
                                            if (IsSegmentOnPlate(weldItem.Geometry.CurveCenter[0], plateWithEdge2.Item1))
                                            {
                                                (WeldDataParam missingWeldDataParamI, WeldGeometry newWeldGeometryI) = CopyWeld(weldingParameters, weldItem);

                                                elements.Add(weldItem);

                                                MissingWeldInfo missingWeldI = new MissingWeldInfo();
                                                missingWeldI.WeldType = missingWeldDataParamI.WeldType;

                                                // The recreated weld joins the pair's first plate to
                                                // the beamless plate, replacing the old first plate.
                                                missingWelds_info.Add((plateWithEdge2.Item1, weldI, newWeldGeometryI, missingWeldDataParamI, missingWeldI));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // As in the other method, old welds go before their copies are created.
                foreach (var missingWeldInfo in elements)
                {
                    model.DeleteWeld(missingWeldInfo);
                }

                CreateMissingWelds(missingWelds_info, model, context, modifiedBeam);
            }
        }
        #endregion

        /// <summary>
        /// Adds each record as a weld between its first two items with its parameters and geometry.
        /// ContourPart records are placed on the middle weld line, and Butt or Vertex welds are
        /// checked against a box around modifiedBeam's plates. Nothing happens without a beam or
        /// without records.
        /// </summary>
        private static void CreateMissingWelds(List<(IWeldable, IWeldable, WeldGeometry, WeldDataParam, MissingWeldInfo)> missingWelds, IConnectionModel model, IScriptExecutionContext context, IConnectedBeam modifiedBeam)
        {
            if (TemplatesTools.Exist(modifiedBeam) && missingWelds.Count() != 0)
            {
                // The box spans every outline end point of modifiedBeam's plates in the beam's
                // local coordinates, the same system CorrectWeldType tests in.
                BoundingBox3D boundingBox2Modified = new BoundingBox3D();

                foreach (var plate in modifiedBeam.Plates.Values)
                {
                    foreach (var plateSegment in plate.Region.Outline.Segments)
                    {
                        var posStart = modifiedBeam.CoordSystem.FromWorld(plateSegment.StartPoint);
                        boundingBox2Modified.Expand(posStart);

                        var posEnd = modifiedBeam.CoordSystem.FromWorld(plateSegment.EndPoint);
                        boundingBox2Modified.Expand(posEnd);
                    }
                }

                foreach (var missingWeldInfo in missingWelds)
                {
                    var auxWeld = model.Object2Ds.
                        CreateWeld(context, missingWeldInfo.Item1, missingWeldInfo.Item2,
                                                missingWeldInfo.Item4);
                    
                    // The record's geometry replaces the geometry on the created weld.
                    auxWeld.Geometry = missingWeldInfo.Item3;

                    // The type comes from the record's parameters, not from the created weld,
                    // which CorrectWeldType may change.
                    WeldTypeCode auxWeldTypeCode = missingWeldInfo.Item4.WeldType;

                    if (missingWeldInfo.Item5.WeldType == WeldTypeCode.ContourPart)
                    {
                        auxWeld.WeldMyAxis = WeldLinePlacemet.Middle;
                    }

                    if (auxWeldTypeCode == WeldTypeCode.Butt || auxWeldTypeCode == WeldTypeCode.Vertex)
                    {
                        CorrectWeldType(auxWeld, auxWeldTypeCode, modifiedBeam, boundingBox2Modified);
                    }
                }
            }
        }

        /// <summary>
        /// Tests one point: the middle of the weld's first Points segment, moved one thickness of
        /// the second weldable plate along that plate's Z axis, in the beam's local system.
        /// Example: thickness 10, local axis (0,0,1) and midpoint (100,0,50) give (100,0,60). When
        /// PointLocation returns 1, a Butt weld becomes Vertex and a Vertex weld becomes Butt; any
        /// other result or type leaves the weld as it is.
        /// </summary>
        private static void CorrectWeldType(IWeld weld, WeldTypeCode weldTypeCode, IConnectedBeam modifiedBeam, BoundingBox3D boundingBox)
        {
            var auxPlate2 = weld.Weldables[1] as IPlate;

            var projRay = new CI.Geometry3D.Vector3D(auxPlate2.CoordSystem.AxisZ);

            CI.Geometry3D.Vector3D projDirection = projRay.Normalize;

            // The direction is converted to beam coordinates before scaling, so the offset matches
            // the converted midpoint.
            projDirection = modifiedBeam.CoordSystem.FromWorld(projDirection);

            projDirection = projDirection * auxPlate2.Thickness;

            var segmentPoint = weld.Geometry.Points[0];

            var origPosProj1 = segmentPoint.StartPoint.ToPoint3d();
            var origPosProj2 = segmentPoint.EndPoint.ToPoint3d();

            IPoint3D checkCenterPload = MathTools.MiddlePoint3d(ref origPosProj1, ref origPosProj2).ToIPoint3D();
            checkCenterPload = modifiedBeam.CoordSystem.FromWorld(checkCenterPload);

            checkCenterPload = checkCenterPload.Add(projDirection);

            var pointLocation = boundingBox.PointLocation(checkCenterPload);

            // Butt returns right after its own check, while Vertex falls through to the check
            // after the switch.
            switch (weldTypeCode)
            {
            case WeldTypeCode.Butt:
                if (pointLocation == 1)
                {
                    weld.WeldType = WeldTypeCode.Vertex;
                }
                return;
            case WeldTypeCode.Vertex:
                break;
            default:
                return;
            }
            if (pointLocation == 1)
            {
                weld.WeldType = WeldTypeCode.Butt;
            }
        }

        /// <summary>
        /// Copies the six sizing fields from the parameter but the type from the weld itself, and
        /// rebuilds Points and CurveCenter through ToPolyLine3D into a new WeldGeometry for
        /// CreateWeld.
        /// </summary>
        private static (WeldDataParam, WeldGeometry) CopyWeld(IWeldDataParam weldDataParam, IWeld weld)
        {
            var missingWeldDataParamI = new WeldDataParam();

            missingWeldDataParamI.AximuthRotation = weldDataParam.AximuthRotation;
            missingWeldDataParamI.WeldThroatThickness = weldDataParam.WeldThroatThickness;
            missingWeldDataParamI.WeldAngle = weldDataParam.WeldAngle;
            missingWeldDataParamI.WeldDimension = weldDataParam.WeldDimension;
            missingWeldDataParamI.WeldMyAxis = weldDataParam.WeldMyAxis;
            missingWeldDataParamI.WeldToeDelta = weldDataParam.WeldToeDelta;
            missingWeldDataParamI.WeldType = weld.WeldType;

            var modifiedWeldGeometry = weld.Geometry.Points.ToPolyLine3D();
            var missingWeldEdge = weld.Geometry.CurveCenter.ToPolyLine3D();

            var newWeldGeometryI = new WeldGeometry();

            newWeldGeometryI.CurveCenter = missingWeldEdge;
            newWeldGeometryI.Points = modifiedWeldGeometry;

            return (missingWeldDataParamI, newWeldGeometryI);
        }

        /// <summary>
        /// True only when both ends lie inside or on the plate's outer outline, with the same
        /// tolerances as WeldBeams; openings and points between the ends are not tested.
        /// </summary>
        private static bool IsSegmentOnPlate(ISegment3D segment, IPlate plate)
        {
            var startPoint = segment.StartPoint;
            var endPoint = segment.EndPoint;

            var PointIntersectionResult1 = plate.Region.Outline
                .ContainsPoint(startPoint, 1e-5, 0.0001, false);

            var PointIntersectionResult2 = plate.Region.Outline
                .ContainsPoint(endPoint, 1e-5, 0.0001, false);

            bool PointIntersectionBool_1 = (PointIntersectionResult1 != IntersectionResults.Outside &&
                                            PointIntersectionResult1 != IntersectionResults.None)
                ? true
                : false;

            bool PointIntersectionBool_2 = (PointIntersectionResult2 != IntersectionResults.Outside &&
                                            PointIntersectionResult2 != IntersectionResults.None)
                    ? true
                    : false;
            return PointIntersectionBool_1 && PointIntersectionBool_2;
        }

        /// <summary>
        /// For each fastener grid with connectors and an IConnectorGridParam of the same BIMId,
        /// takes the grid's first part plate on modifiedBeam. If that plate is no longer among the
        /// beam's plates, the single beam plate whose surface passes through the old plate's
        /// surface origin takes its place in a copy of the parameters, a new grid is created from
        /// it, and the old grid is removed.
        /// </summary>
        public static void ReconstructBolts_FromRemovedPlates(IConnectionModel model, IScriptExecutionContext context,
            IConnectedBeam modifiedBeam)
        {
            if (TemplatesTools.Exist(modifiedBeam))
            {
                var allPlates = modifiedBeam.Plates.Values;

                // A list snapshot, so removing grids from model.FastenerGrids inside the loop does
                // not disturb the enumeration.
                var fastenerGrids = model.FastenerGrids.Values.ToList();

                foreach (var fastenerGrid in fastenerGrids)
                {
                    var bolts = fastenerGrid.Connectors.Select(c => c as IBolt);

                    // Grid parameters are matched to the grid by BIMId, and the first match is
                    // used.
                    IConnectorGridParam connectorGridParam = model.ModifiableParams.Values
                        .FirstOrDefault(c =>
                        {
                            if (c is IConnectorGridParam gridParam)
                            {
                                return gridParam.BIMId == fastenerGrid.BIMId;
                            }
                            return false;
                        }) as IConnectorGridParam;

                    if (bolts.Any())
                    {
                        if (TemplatesTools.Exist(connectorGridParam))
                        {
                            var refPlate = fastenerGrid.Parts.Select(c => c.Plate)
                                .FirstOrDefault(c => c.Beam == modifiedBeam);
                            
                            if (refPlate != null && !allPlates.Contains(refPlate))
                            {
                                var refPlateSurface = refPlate.PlateSurface;
                                Point3D refPlateOrigin = refPlateSurface.Origin;

                                // Candidates are beam plates whose surface lies at distance zero,
                                // within 1e-9, from the old plate's surface origin.
                                var Platees = allPlates.Where(c => Math.Abs(c.PlateSurface.DistanceTo(ref refPlateOrigin)).IsZero(1e-9));

                                // Zero or several candidates leave the grid as it is.
                                if (Platees.Count() == 1)
                                {
                                    List<IPlate> platesAux = connectorGridParam.ConnectorGridMyPlates.ToList();

                                    int indexRefPlate = platesAux.IndexOf(refPlate);

                                    // The old plate is replaced at its own index, keeping the
                                    // order of the other plates.
                                    platesAux[indexRefPlate] = Platees.First();

                                    var cGridParam = new ConnectorGridParam(connectorGridParam);
                                    cGridParam.ConnectorGridMyPlates = platesAux;

                                    // The new grid reuses the old MinRectF and the parameter's
                                    // connector, with a default Rect.
                                    model.Object2Ds.CreateConnectorGrid(context, cGridParam, fastenerGrid.MinRectF, connectorGridParam.ConnectorGridMyConnector, default(Rect));

                                    // The old grid is removed only after its replacement has been
                                    // created.
                                    bool removed = model.FastenerGrids.Remove(fastenerGrid.Id);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
