/*
 * Ties the mesh nodes along a butt weld's plate edge to the other welded plate in the analysis
 * model. Each method treats ConnectedParts[0] as the area plate and ConnectedParts[1] as the line
 * plate. It walks the area-edge segments in step with the weld's Line1 and Line2 segments and
 * resolves each one to a key in analysisModel.MapLineNodes. The nodes found there are then linked
 * in one of four ways: by interpolation along the line plate's edge, by AddRbe3Links, by adding
 * them to a rigid element's grid, or through a unit-load free-load analysis. MapWeldPoints, keyed
 * by weld UniqueId, records the nodes each weld has handled, and the drivedPoints sets mark nodes
 * that are already driven so they are not linked twice.
 */
namespace AnalysisModelCreator;

using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI;
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using WelmeVan;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Properties;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;

public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
{
    /// <summary>
    /// Links each node on the area-plate edge to the line plate's edge through LineToLineWeld. If
    /// the area plate is hollow or an arc and the line plate is neither, any segment that gets no
    /// new link makes the method throw after every segment has been handled.
    /// </summary>
    public void AddWeldButtEdgeToEdge(IWeld wld, IAnalysisModel analysisModel)
    {
        IList<LinkArcSegnent> radialChordLinks = new List<LinkArcSegnent>();

        // The area edge is Line2 by default. When RelatedPltEdge is set, a one-segment polyline
        // holding that edge is used instead, so the loop below runs once.
        IPolyLine3D areaWeldPolyline = wld.Geometry.Line2;

        if (wld.Geometry.RelatedPltEdge != null)
        {
            areaWeldPolyline = new PolyLine3D();
            areaWeldPolyline.Add(wld.Geometry.RelatedPltEdge);
        }

        IPolyLine3D linesSegPolyline1 = wld.Geometry.Line1;
        IPolyLine3D linesSegPolyline2 = wld.Geometry.Line2;

        // A near-zero weld returns here, before any MapWeldPoints entry is made, so a later call
        // for the same weld starts from scratch.
        if (GeomOperation.GetLength(linesSegPolyline1) < 0.0001 || GeomOperation.GetLength(linesSegPolyline2) < 0.0001)
        {
            return;
        }

        IPlate areaPlate = wld.ConnectedParts[0] as IPlate;
        IPlate lineSegPlate = wld.ConnectedParts[1] as IPlate;
        // These two flags feed only the mismatch test after the node loop: a hollow or arc area
        // plate welded to a line plate that is neither.
        bool areaPlateSectionHollow = this.PartHollowSection(areaPlate, this.connectionModel) || this.IsArcSegment(areaPlate);
        bool lineSegPlateSectionHollow = this.PartHollowSection(lineSegPlate, this.connectionModel) || this.IsArcSegment(lineSegPlate);
        var listSegArea = GetPlateSegments(lineSegPlate);
        IList<IPlate> plateThickened = new List<IPlate>();
        bool bGrainMesh = PlateAreaUncoiledPart(areaPlate, plateThickened);

        // A weld id already present means the weld was handled before. Checking here, ahead of the
        // Add, keeps each id registered at most once.
        if (analysisModel.MapWeldPoints.ContainsKey(wld.UniqueId))
        {
            return;
        }

        IList<ISegment3D> segmentsToBeModified = new List<ISegment3D>();
        IList<IPoint3D> weldPoints = new List<IPoint3D>();
        // The list is put in the map while still empty, and every point added during the loop
        // lands in that same stored list.
        analysisModel.MapWeldPoints.Add(wld.UniqueId, weldPoints);

        // i picks the Line1 and Line2 segments matching each area segment. ElementAt throws
        // ArgumentOutOfRangeException if either polyline has fewer segments than the area edge.
        int i = 0;
        foreach (ISegment3D areaSegnent in areaWeldPolyline.Segments)
        {
            ISegment3D lineSegment1 = linesSegPolyline1.Segments.ElementAt(i);
            ISegment3D lineSegment2 = linesSegPolyline2.Segments.ElementAt(i);
            i++;
            ISegment3D areaSegnentKey = areaSegnent;
            // Key lookup falls back in three steps: the area segment matched against the line
            // plate's segments, then the Line2 segment, then TryGetSegmentOn with the Line1
            // segment. Any step may leave the key null, and the segment is then skipped.
            if (!analysisModel.MapLineNodes.ContainsKey(areaSegnentKey))
            {
                areaSegnentKey = this.TryGetSegment(areaSegnent, GeomOperation.GetAllSegments(lineSegPlate.Geometry).ToList());
                if (areaSegnentKey == null)
                {
                    areaSegnentKey = this.TryGetSegment(lineSegment2, GeomOperation.GetAllSegments(lineSegPlate.Geometry).ToList());
                }

                if (areaSegnentKey == null)
                {
                    areaSegnentKey = this.TryGetSegmentOn(areaSegnent, lineSegment1, GeomOperation.GetAllSegments(lineSegPlate.Geometry).ToList());
                }
            }

            if (areaSegnentKey != null)
            {
                // The line-plate segment is searched among segments that already have mapped
                // nodes, because LineToLineWeld needs the nodes on it. Its frame from
                // GetTransformation gives the local X axis that the nodes are sorted along.
                ISegment3D lineSegmentFind = this.TryGetSegmentOn(lineSegment1, areaSegnentKey, analysisModel.MapLineNodes.Keys);
                IMatrix44 transLine = GeomOperation.GetTransformation(lineSegmentFind, 0);

                IList<IPoint3D> nodesOnArea = null;
                if (analysisModel.MapLineNodes.TryGetValue(areaSegnentKey, out nodesOnArea))
                {
                    bool anyNewWeldPoint = false;

                    foreach (IPoint3D pointArea in nodesOnArea)
                    {
                        var pointAreaCopy = new Point3D(pointArea);

                        // A node that is already driven gets no new link. It is still recorded as
                        // a weld point unless it belongs to the rigid-element set, and it never
                        // sets anyNewWeldPoint.
                        if (this.drivedPoints.Contains(pointArea.Id))
                        {
                            if (!this.drivedPointsRbe2.Contains(pointArea.Id))
                            {
                                weldPoints.Add(pointArea); // only add, but doesn't create the connection to the Rhino point
                            }
                        }
                        else if (lineSegmentFind != null && this.LineToLineWeld(pointArea, lineSegmentFind, transLine, analysisModel))
                        {
                            weldPoints.Add(pointArea);
                            anyNewWeldPoint = true;
                        }
                    }

                    // Only segments where the hollow/solid mismatch holds and no node gained a
                    // link are collected. Nodes linked on other segments stay registered even
                    // though the method throws below.
                    if (areaPlateSectionHollow && !lineSegPlateSectionHollow && !anyNewWeldPoint)
                    {
                        segmentsToBeModified.Add(areaSegnentKey);
                    }
                }
            }
        }

        foreach (var link in radialChordLinks)
        {
            this.LinkArcs(link, analysisModel);
        }

        // The message is ButtWeldWarning() followed by the beam name, if the area plate belongs to
        // a beam, and then the plate's type and sequence text.
        if (segmentsToBeModified.Any())
        {
            var connectedBeam = AnalysisModelCreatorOperations.GetPlateBeam(areaPlate, this.connectionModel);
            if (connectedBeam == null)
            {
                throw new IdeaException($"{this.ButtWeldWarning()} {ConnectedBeamTools.GetPartTypeNameWithSequence(areaPlate)}");
            }
            else
            {
                throw new IdeaException($"{this.ButtWeldWarning()} {connectedBeam.Name} {ConnectedBeamTools.GetPartTypeNameWithSequence(areaPlate)}");
            }
        }
    }

    /// <summary>
    /// Adds the id of every mapped node on the weld's plate edge to rbe2.GridNodes so the rigid
    /// element drives them. There is no MapWeldPoints guard here; the Contains test alone prevents
    /// duplicate ids, including the end nodes shared by neighbouring segments.
    /// </summary>
    public void SetWeldToRigidPlate_EdgeToSurface(IWeld wld, IAnalysisModel analysisModel, AnalysisModel.Rbe2 rbe2)
    {
        IPolyLine3D areaWeldPolyline = wld.Geometry.Line2;

        if (wld.Geometry.RelatedPltEdge != null)
        {
            areaWeldPolyline = new PolyLine3D();
            areaWeldPolyline.Add(wld.Geometry.RelatedPltEdge);
        }

        IPolyLine3D linesSegPolyline2 = wld.Geometry.Line2;

        IPlate lineSegPlate = wld.ConnectedParts[1] as IPlate;
        var listSegArea = GetPlateSegments(lineSegPlate);

        bool dependentOnWeldSide = analysisModel.MapLineNodes.ContainsKey(areaWeldPolyline[0]);

        int i = 0;
        foreach (ISegment3D areaSegnent in areaWeldPolyline.Segments)
        {
            double length = GeomOperation.GetLength(areaSegnent);
            ISegment3D linesSeg2 = linesSegPolyline2.Segments.ElementAt(i);
            i++;

            ISegment3D areaSegnentKey = areaSegnent;
            // Unlike the other methods, key lookup here has only two fallbacks and does not try
            // TryGetSegmentOn.
            if (!analysisModel.MapLineNodes.ContainsKey(areaSegnentKey))
            {
                areaSegnentKey = this.TryGetSegment(areaSegnent, GeomOperation.GetAllSegments(lineSegPlate.Geometry).ToList());
                if (areaSegnentKey == null)
                {
                    areaSegnentKey = this.TryGetSegment(linesSeg2, GeomOperation.GetAllSegments(lineSegPlate.Geometry).ToList());
                }
            }

            if (areaSegnentKey == null)
            {
                // probably not an error, weld can be outside the plate, where the rigid link is not defined
                ideaLogger.LogWarning("Unmapped nodes at plate edge connecting to rigid plate");
            }
            else
            {
                IList<IPoint3D> nodesOnArea = null;
                
                if (analysisModel.MapLineNodes.TryGetValue(areaSegnentKey, out nodesOnArea))
                {
                    // Each mapped point is cast to Node to read its id, so every entry in
                    // MapLineNodes for this key must be a Node.
                    foreach(var node in nodesOnArea.Select(p=>p as Node).ToList())
                    {
                        if (!rbe2.GridNodes.Contains(node.Id))
                        {
                            rbe2.GridNodes.Add(node.Id);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Links the area plate's edge nodes to the line plate's surface with AddRbe3Links. This
    /// happens only when the area plate has 2D elements and a free-load object can be built over
    /// them without errors. Otherwise the weld stays registered with an empty point list, or the
    /// method throws.
    /// </summary>
    public void AddWeldButtEdgeToSurface(IWeld wld, IList<int> drivedPoints, IAnalysisModel analysisModel)
    {
        IList<LinkArcSegnent> radialChordLinks = new List<LinkArcSegnent>();

        IPolyLine3D areaWeldPolyline = wld.Geometry.Line2;

        if (wld.Geometry.RelatedPltEdge != null)
        {
            areaWeldPolyline = new PolyLine3D();
            areaWeldPolyline.Add(wld.Geometry.RelatedPltEdge);
        }

        IPolyLine3D linesSegPolyline1 = wld.Geometry.Line1;
        IPolyLine3D linesSegPolyline2 = wld.Geometry.Line2;

        IPlate areaPlate = wld.ConnectedParts[0] as IPlate;
        IPlate lineSegPlate = wld.ConnectedParts[1] as IPlate;

        var holePlateSec = this.PartHollowSection(areaPlate, this.connectionModel);
        var holePlateLine = this.PartHollowSection(lineSegPlate, this.connectionModel);
        // Example of this length: thickness 10 with MaxSize 20 gives 150. Thickness 1 gives 15,
        // which is at most 20, so it is raised to MaxSize.
        var segmentLength = areaPlate.Thickness * 15; //magic number should be some craft weld length

        if (segmentLength <= analysisModel.MeshSetupData.MaxSize)
        {
            segmentLength = analysisModel.MeshSetupData.MaxSize;
        }

        var listSegArea = GetPlateSegments(lineSegPlate);
        var plateThickened = new List<IPlate>();
        bool bGrainMesh = this.PlateAreaUncoiledPart(areaPlate, plateThickened);

        if (analysisModel.MapWeldPoints.ContainsKey(wld.UniqueId))
        {
            return;
        }

        IList<ISegment3D> segmentsToBeModified = new List<ISegment3D>();
        IList<IPoint3D> weldPoints = new List<IPoint3D>();
        analysisModel.MapWeldPoints.Add(wld.UniqueId, weldPoints);

        IList<IFemElement2D> areaElements = null;
        // Without 2D elements for the area plate the whole linking block is skipped, yet the weld
        // id stays registered, so later calls return early.
        if (analysisModel.MapStructuralElem2D.TryGetValue(areaPlate.UniqueId, out areaElements))
        {
            IList<IPoint3D> nodes = GetRegionNodes(analysisModel, areaElements);
            // The region nodes are transformed into the area plate's frame before the free-load
            // object is built. A nonzero GetErrNum throws, naming the line plate first and the
            // area plate second.
            var freeload = new AnalysisFreeLoad(this.CreateTransformedNodesForRegion(nodes, areaPlate.Geometry), areaElements, 2);
            if (freeload.GetErrNum() == 0)
            {
                Matrix44 areaTransform = GeomOperation.MatrixRegion(areaPlate.Geometry);
                Matrix44 lineSegTransform = GeomOperation.MatrixRegion(lineSegPlate.Geometry);
                // For toSlabFace the line-plate frame is taken from the area frame turned a
                // quarter turn about its X axis. That gives a plane which shares the area X axis
                // and stands perpendicular to the area plate.
                if (wld.Placement == WeldLinePlacemet.toSlabFace)
                {
                    lineSegTransform = new Matrix44(areaTransform);
                    lineSegTransform.Rotate(Math.PI / 2, lineSegTransform.AxisX);
                }

                int i = 0;
                foreach (ISegment3D areaSegnent in areaWeldPolyline.Segments)
                {
                    double length = GeomOperation.GetLength(areaSegnent);
                    ISegment3D lineSeg = linesSegPolyline1.Segments.ElementAt(i);
                    ISegment3D linesSeg2 = linesSegPolyline2.Segments.ElementAt(i);
                    i++;

                    ISegment3D areaSegnentKey = areaSegnent;
                    if (!analysisModel.MapLineNodes.ContainsKey(areaSegnentKey))
                    {
                        areaSegnentKey = this.TryGetSegment(areaSegnent, GeomOperation.GetAllSegments(lineSegPlate.Geometry).ToList());
                        if (areaSegnentKey == null)
                        {
                            areaSegnentKey = this.TryGetSegment(linesSeg2, GeomOperation.GetAllSegments(lineSegPlate.Geometry).ToList());
                        }

                        if (areaSegnentKey == null)
                        {
                            areaSegnentKey = this.TryGetSegmentOn(areaSegnent, lineSeg, GeomOperation.GetAllSegments(lineSegPlate.Geometry).ToList());
                        }
                    }

                    if (areaSegnentKey != null)
                    {
                        ISegment3D lineSegmentFind = this.TryGetSegmentOn(lineSeg, areaSegnentKey, analysisModel.MapLineNodes.Keys);
                        var transLineSegment = GeomOperation.GetTransformation(lineSegmentFind, 0);

                        IList<IPoint3D> nodesOnArea = null;
                        if (analysisModel.MapLineNodes.TryGetValue(areaSegnentKey, out nodesOnArea))
                        {
                            var areaSegments = nodesOnArea.Select(p => p as AnalysisModel.Node).ToList();
                            var segLength = areaPlate.Thickness;
                            var effThickness = lineSegPlate.Thickness;
                            // The line plate's thickness and the weld size go to AddRbe3Links
                            // together with the chosen line frame. AddMapWeldPoints then files the
                            // same nodes under the weld id.
                            this.AddRbe3Links(areaSegments, areaPlate, lineSegTransform, effThickness, false, analysisModel, RodWeldEdge.notRodWeldInPlateHole, 
                                lineSegPlate, true, wld.Size);
                            this.AddMapWeldPoints(wld.UniqueId, areaSegments, analysisModel);
                        }
                    }
                }
            }
            else
            {
                throw new IdeaException(string.Format(Resources.WeldEdgeAndAreaFreeloadError + Resources.WeldPlateSurfaceFreeloadError, lineSegPlate.Name, areaPlate.Name));
            }

            // Releases the free-load object's memory after every segment has been processed.
            freeload.ReleaseMem();
        }

        foreach (var link in radialChordLinks)
        {
            this.LinkArcs(link, analysisModel);
        }

        if (segmentsToBeModified.Any())
        {
            var connectedBeam = AnalysisModelCreatorOperations.GetPlateBeam(areaPlate, this.connectionModel);
            if (connectedBeam == null)
            {
                throw new IdeaException($"{this.ButtWeldWarning()} {ConnectedBeamTools.GetPartTypeNameWithSequence(areaPlate)}");
            }
            else
            {
                throw new IdeaException($"{this.ButtWeldWarning()} {connectedBeam.Name} {ConnectedBeamTools.GetPartTypeNameWithSequence(areaPlate)}");
            }
        }
    }

    /// <summary>
    /// For each undriven area-edge node, finds points on the area plate that the weld spreads to
    /// and applies a unit load there in the free-load analysis. The resulting nodal forces become
    /// the weights passed to CreateRbe3Refg123456_Refc123_1nodeRefc123456. The toOpositSlabFace
    /// placement uses LineToLineWeld instead, and nodes with no points inside the plate may be
    /// queued for LinkArcs.
    /// </summary>
    private void AddWeldElementElastic_Obsolete(IWeld wld, IList<int> drivedPoints, IAnalysisModel analysisModel)
    {
        IList<LinkArcSegnent> radialChordLinks = new List<LinkArcSegnent>();
        // A total load of 1 makes the analysed nodal forces act directly as weights summing to 1.
        double loadForce = 1.0;

        IPolyLine3D areaWeldPolyline = wld.Geometry.Line2;

        if (wld.Geometry.RelatedPltEdge != null)
        {
            areaWeldPolyline = new PolyLine3D();
            areaWeldPolyline.Add(wld.Geometry.RelatedPltEdge);
        }

        IPolyLine3D linesSegPolyline1 = wld.Geometry.Line1;
        IPolyLine3D linesSegPolyline2 = wld.Geometry.Line2;

        IPlate areaPlate = wld.ConnectedParts[0] as IPlate;
        IPlate lineSegPlate = wld.ConnectedParts[1] as IPlate;
        bool holePlateSec = this.PartHollowSection(areaPlate, this.connectionModel);
        bool holePlateLine = this.PartHollowSection(lineSegPlate, this.connectionModel);
        // Example: thickness 8 gives 120, which is kept unless MaxSize is 120 or more. The result
        // is the distance passed to FixDistance.
        double segmentLength = areaPlate.Thickness * 15; //magic number should be some craft weld length

        if (segmentLength <= analysisModel.MeshSetupData.MaxSize)
        {
            segmentLength = analysisModel.MeshSetupData.MaxSize;
        }

        var listSegArea = GetPlateSegments(lineSegPlate);
        IList<IPlate> plateThickened = new List<IPlate>();
        bool bGrainMesh = this.PlateAreaUncoiledPart(areaPlate, plateThickened);

        if (analysisModel.MapWeldPoints.ContainsKey(wld.UniqueId))
        {
            return;
        }

        IList<ISegment3D> segmentsToBeModified = new List<ISegment3D>();
        IList<IPoint3D> weldPoints = new List<IPoint3D>();
        analysisModel.MapWeldPoints.Add(wld.UniqueId, weldPoints);

        IList<IFemElement2D> areaElements = null;
        if (analysisModel.MapStructuralElem2D.TryGetValue(areaPlate.UniqueId, out areaElements))
        {
            IList<IPoint3D> nodes = GetRegionNodes(analysisModel, areaElements);
            var freeload = new AnalysisFreeLoad(this.CreateTransformedNodesForRegion(nodes, areaPlate.Geometry), areaElements, 2);
            if (freeload.GetErrNum() == 0)
            {
                Matrix44 areaTransform = GeomOperation.MatrixRegion(areaPlate.Geometry);
                Matrix44 lineSegTransform = GeomOperation.MatrixRegion(lineSegPlate.Geometry);
                if (wld.Placement == WeldLinePlacemet.toSlabFace)
                {
                    lineSegTransform = new Matrix44(areaTransform);
                    lineSegTransform.Rotate(Math.PI / 2, lineSegTransform.AxisX);
                }

                int i = 0;
                foreach (ISegment3D areaSegnent in areaWeldPolyline.Segments)
                {
                    double length = GeomOperation.GetLength(areaSegnent);
                    ISegment3D lineSeg = linesSegPolyline1.Segments.ElementAt(i);
                    ISegment3D linesSeg2 = linesSegPolyline2.Segments.ElementAt(i);
                    i++;

                    ISegment3D areaSegnentKey = areaSegnent;
                    if (!analysisModel.MapLineNodes.ContainsKey(areaSegnentKey))
                    {
                        areaSegnentKey = this.TryGetSegment(areaSegnent, GeomOperation.GetAllSegments(lineSegPlate.Geometry).ToList());
                        if (areaSegnentKey == null)
                        {
                            areaSegnentKey = this.TryGetSegment(linesSeg2, GeomOperation.GetAllSegments(lineSegPlate.Geometry).ToList());
                        }

                        if (areaSegnentKey == null)
                        {
                            areaSegnentKey = this.TryGetSegmentOn(areaSegnent, lineSeg, GeomOperation.GetAllSegments(lineSegPlate.Geometry).ToList());
                        }
                    }

                    if (areaSegnentKey != null)
                    {
                        ISegment3D lineSegmentFind = this.TryGetSegmentOn(lineSeg, areaSegnentKey, analysisModel.MapLineNodes.Keys);
                        IMatrix44 transLineSegment = GeomOperation.GetTransformation(lineSegmentFind, 0);

                        IList<IPoint3D> nodesOnArea = null;
                        if (analysisModel.MapLineNodes.TryGetValue(areaSegnentKey, out nodesOnArea))
                        {
                            bool anyNewWeldPoint = false;

                            foreach (IPoint3D pointArea in nodesOnArea)
                            {
                                var pointAreaCopy = new Point3D(pointArea);
                                // Here drivedPoints is the parameter, which hides the class field
                                // of the same name. LineToLineWeld records nodes in the field,
                                // while the RBE3 branches below record them in this parameter.
                                if (drivedPoints.Contains(pointArea.Id))
                                {
                                    if (!this.drivedPointsRbe2.Contains(pointArea.Id))
                                    {
                                        weldPoints.Add(pointArea);
                                    }
                                }
                                else
                                {
                                    IPoint3D pointAreaLcs = areaTransform.TransformToLCS(pointArea);
                                    // Opposite-face welds are interpolated along the line-plate
                                    // edge. Every other placement spreads the node onto the area
                                    // plate and uses the free-load analysis.
                                    if (wld.Placement == WeldLinePlacemet.toOpositSlabFace)
                                    {
                                        if (lineSegmentFind != null && this.LineToLineWeld(pointArea, lineSegmentFind, transLineSegment, analysisModel))
                                        {
                                            weldPoints.Add(pointArea);
                                            anyNewWeldPoint = true;
                                        }
                                    }
                                    else
                                    {
                                        double thickness = areaPlate.Thickness;
                                        double thicknessLineSeg = lineSegPlate.Thickness;
                                        // For a hollow area section both thicknesses used for
                                        // spreading are halved. For example, 10 and 8 become 5 and
                                        // 4.
                                        if (holePlateSec) //RSC-2124
                                        {
                                            thicknessLineSeg *= 0.5;
                                            thickness *= 0.5;
                                        }

                                        // The spread points are in the area plate's local frame.
                                        // GetPointsInside then keeps only those that fall within
                                        // the area plate's geometry.
                                        IList<IPoint3D> spreadWeldPointsLcs = this.SpreadWeldToPoints(areaTransform, lineSegTransform, pointArea, thicknessLineSeg, thickness, wld.Size, RodWeldEdge.notRodWeldInPlateHole);
                                        //HPoly x Arc
                                        spreadWeldPointsLcs = this.GetPointsInside(areaTransform, lineSegTransform, areaPlate.Geometry, thicknessLineSeg, spreadWeldPointsLcs);

                                        bool bRodWeld = areaPlate.PartType == PartType.RodWeld;
                                        // With no inside points on a plate from
                                        // PlateAreaUncoiledPart that is not a rod weld, the node
                                        // gets an Mpc arc link instead. That link is created by
                                        // LinkArcs only after every segment is done.
                                        if (!spreadWeldPointsLcs.Any() && bGrainMesh && !bRodWeld)
                                        {//make sure recof/chofr is not connected to the edge of the splitted plate
                                            LinkArcSegnent link = new LinkArcSegnent(pointArea, plateThickened, areaPlate, LinkArcSegnent.LinkTypeEnum.Mpc);
                                            radialChordLinks.Add(link);
                                        }
                                        else
                                        {
                                            this.MakePointsSymmetrical(spreadWeldPointsLcs, areaTransform, lineSegTransform);
                                            double weldLength = GeomOperation.GetLength(wld.Geometry.Line1);
                                            double holeWeldDist = weldLength + 2 * areaPlate.Thickness;
                                            bool bMeshWeldOnHole = false;
                                            // A segment counts as a weld on a hole when its length
                                            // is at least about the weld length but below the weld
                                            // length plus twice the area thickness. For example,
                                            // weld 100 with thickness 10 accepts lengths from
                                            // about 100 up to below 120.
                                            if (weldLength < length + 0.0001 && length < holeWeldDist)
                                            {
                                                bMeshWeldOnHole = true;
                                            }

                                            if ((this.IsHole(areaSegnentKey, lineSegPlate.Geometry) || bMeshWeldOnHole) && !spreadWeldPointsLcs.Any())
                                            {
                                                this.HolePiping(spreadWeldPointsLcs, wld, pointArea, areaTransform, lineSegTransform, lineSegPlate, areaPlate);
                                            }

                                            if (!spreadWeldPointsLcs.Any())
                                            {
                                                // The retry works on the copy of the node, so the
                                                // mesh node itself is not passed to AdaptSegPoint.
                                                // The retry also spreads with the full thicknesses,
                                                // without halving.
                                                AdaptSegPoint(wld, pointAreaCopy);

                                                spreadWeldPointsLcs = this.SpreadWeldToPoints(areaTransform, lineSegTransform, pointAreaCopy,
                                                    lineSegPlate.Thickness, areaPlate.Thickness, wld.Size, RodWeldEdge.notRodWeldInPlateHole);
                                            }

                                            //after adaptation of the brach weld can be splitted
                                            //if it is wrong it will cause forces compensation on one side only
                                            if (spreadWeldPointsLcs.Count == 1)
                                            {
                                                // One spread point takes the whole unit load.
                                                // GetAnalysedLoad with tolerance 1e-3 returns the
                                                // nodal forces, and an empty result leaves the node
                                                // unrecorded.
                                                var nodeWithLoad = spreadWeldPointsLcs[0];
                                                var loadValue = loadForce;
                                                freeload.AddPointLoad(nodeWithLoad, loadValue, 2);
                                                var f = freeload.GetAnalysedLoad(2, 1e-3);

                                                if (f.Count > 0)
                                                {
                                                    weldPoints.Add(pointArea);
                                                    double checkSum = 0;
                                                    foreach (var force in f)
                                                    {
                                                        checkSum += force.ForceZ;
                                                    }
                                                    if (Extension.IsEqual(checkSum, 0, 0.0001))
                                                    {
                                                        // The reset has to happen before continue, because
                                                        // continue skips the reset at the end of the node
                                                        // loop and the load would carry over to the next
                                                        // node.
                                                        freeload.ResetAll(2);
                                                        continue;
                                                    }

                                                    // After a successful RBE3 the node is marked as
                                                    // driven in the parameter list and its dependencies
                                                    // are stored, so later welds treat it as taken.
                                                    if (this.CreateRbe3Refg123456_Refc123_1nodeRefc123456(pointArea, f, analysisModel))
                                                    {
                                                        drivedPoints.Add(pointArea.Id);
                                                        this.SetDependencies(pointArea.Id, f);
                                                        anyNewWeldPoint = true;
                                                    }
                                                }
                                            }
                                            else if (spreadWeldPointsLcs.Count > 1)
                                            {
                                                // The load runs from the first spread point to the
                                                // last. Its intensity is loadForce / d, so the total
                                                // stays 1: a span of 40 gives 0.025 per unit length.
                                                IPoint3D p1Free = spreadWeldPointsLcs[0];
                                                IPoint3D p2Free = spreadWeldPointsLcs[spreadWeldPointsLcs.Count - 1];

                                                double d = GeomOperation.Distance(p1Free, p2Free);
                                                if (d > 1e-10)
                                                {
                                                    double loadValue = loadForce / d;
                                                    freeload.AddLineLoad(p1Free, p2Free, loadValue, loadValue, 2);
                                                    var f = freeload.GetAnalysedLoad(2, 1e-3);

                                                    // If the line load yields no forces, it is replaced
                                                    // by equal point loads loadForce / count (4 points
                                                    // give 0.25 each) and analysed again with the
                                                    // tighter tolerance 1e-5.
                                                    if (f.Count == 0)
                                                    {
                                                        freeload.ResetAll(2);
                                                        loadValue = loadForce / spreadWeldPointsLcs.Count;
                                                        foreach (IPoint3D p in spreadWeldPointsLcs)
                                                        {
                                                            freeload.AddPointLoad(p, loadValue, 2);
                                                        }

                                                        f = freeload.GetAnalysedLoad(2, 1e-5);
                                                    }

                                                    if (f.Count > 0)
                                                    {
                                                        weldPoints.Add(pointArea);
                                                        // The forces are adjusted in a fixed order: tree,
                                                        // dependencies, distance limited by segmentLength,
                                                        // then weights. Only after that is the ForceZ sum
                                                        // checked for zero.
                                                        this.FixTree(pointArea.Id, f);
                                                        this.FixDependencies(pointArea.Id, f);
                                                        this.FixDistance(pointArea.Id, f, analysisModel, segmentLength);
                                                        this.FixWeights(f);
                                                        double checkSum = 0;
                                                        foreach (var force in f)
                                                        {
                                                            checkSum += force.ForceZ;
                                                        }
                                                        if (Extension.IsEqual(checkSum, 0, 0.0001))
                                                        {
                                                            freeload.ResetAll(2);
                                                            continue;
                                                        }

                                                        pointAreaLcs.Z = 0;
                                                        areaTransform.TransformToGCS(pointAreaLcs);

                                                        if (this.CreateRbe3Refg123456_Refc123_1nodeRefc123456(pointArea, f, analysisModel))
                                                        {
                                                            drivedPoints.Add(pointArea.Id);
                                                            this.SetDependencies(pointArea.Id, f);
                                                            anyNewWeldPoint = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Clears the applied loads after each node so that the analysis
                                // for the next node starts from no load.
                                freeload.ResetAll(2);
                            }

                            // Only butt welds placed toBase or toOpositSlabFace are flagged, and
                            // only when a hollow area plate meets a non-hollow line plate and no
                            // node on the segment got a link.
                            if (wld.WeldType.HasFlag(WeldTypeCode.Butt))
                            {
                                if (wld.Placement == WeldLinePlacemet.toBase || wld.Placement == WeldLinePlacemet.toOpositSlabFace)
                                {
                                    if (holePlateSec && !holePlateLine && !anyNewWeldPoint)
                                    {
                                        segmentsToBeModified.Add(areaSegnentKey);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            freeload.ReleaseMem();
        }

        foreach (var link in radialChordLinks)
        {
            this.LinkArcs(link, analysisModel);
        }

        // This throws the same message as the other butt-weld methods, after the arc links have
        // been created.
        if (segmentsToBeModified.Any())
        {
            var connectedBeam = AnalysisModelCreatorOperations.GetPlateBeam(areaPlate, this.connectionModel);
            if (connectedBeam == null)
            {
                throw new IdeaException($"{this.ButtWeldWarning()} {ConnectedBeamTools.GetPartTypeNameWithSequence(areaPlate)}");
            }
            else
            {
                throw new IdeaException($"{this.ButtWeldWarning()} {connectedBeam.Name} {ConnectedBeamTools.GetPartTypeNameWithSequence(areaPlate)}");
            }
        }
    }

    /// <summary>
    ///  Creates RBE3 element by line-to-line
    /// </summary>
    private bool LineToLineWeld(IPoint3D segPoint, ISegment3D areaSegnent, IMatrix44 areaSegnentLCS, IAnalysisModel analysisModel)
    {
        // The point is weighted onto the two mesh nodes of the mapped segment that bracket it
        // along the segment's local X. For example, nodes at X 0 and 50 with the point at 20 give
        // weights 0.6 and 0.4. A point within 0.0001 of a node gives that node the single weight
        // 1.
        IList<IPoint3D> nodesOnArea = null;
        if (analysisModel.MapLineNodes.TryGetValue(areaSegnent, out nodesOnArea))
        {
            // Dropping the local Y and Z moves the point onto the segment's axis, so only its
            // position along the segment is kept.
            IPoint3D point = areaSegnentLCS.TransformToLCS(segPoint);
            point.Z = point.Y = 0;

            // transform back to global
            areaSegnentLCS.TransformToGCS(point);

            // Positions follow node order in the map, and the bracketing test below only matches
            // pairs whose X increases.
            IList<double> posPoints = new List<double>(nodesOnArea.Count);

            foreach (IPoint3D p in nodesOnArea)
            {
                var pointLcs = areaSegnentLCS.TransformToLCS(p);
                posPoints.Add(pointLcs.X);
            }

            var listStiff = new List<ForceInNode>();

            // With fewer than two nodes the loop never runs, the weight list stays empty and the
            // method returns false. A point outside every node pair gives the same result.
            for (int i = 0; i < posPoints.Count - 1; i++)
            {
                double x1 = posPoints[i];
                double x2 = posPoints[i + 1];

                // Exact hits are tested before the bracket so that a node lying on the point gets
                // weight 1 instead of being split with its neighbour.
                if (Extension.IsEqual(x1, point.X, 0.0001))
                {
                    AddStiffForceImpouls(1, nodesOnArea.ElementAt(i).Id, listStiff);
                    break;
                }
                if (Extension.IsEqual(x2, point.X, 0.0001))
                {
                    AddStiffForceImpouls(1, nodesOnArea.ElementAt(i + 1).Id, listStiff);
                    break;
                }

                if (x1 <= point.X && point.X <= x2)
                {
                    double length = x2 - x1;
                    double a = point.X - x1;

                    // Each node's weight is the share of the distance to the other node, so the
                    // two weights always sum to 1.
                    double forceX1Val = (x2 - point.X) / length;
                    double forceX2Val = a / length;

                    AddStiffForceImpouls(forceX1Val, nodesOnArea.ElementAt(i).Id, listStiff);
                    AddStiffForceImpouls(forceX2Val, nodesOnArea.ElementAt(i + 1).Id, listStiff);

                    break;
                }
            }

            if (listStiff.Any())
            {
                // Tree and dependency adjustments run before the RBE3 is built, and the weight
                // list is checked again after them.
                FixTree(segPoint.Id, listStiff);
                FixDependencies(segPoint.Id, listStiff);

                if (listStiff.Any() && this.CreateWeldRBE3(segPoint, listStiff, analysisModel))
                {
                    // The node is recorded in the class field drivedPoints, which
                    // AddWeldButtEdgeToEdge checks, so a later weld on the same node only lists it
                    // and adds no second link.
                    drivedPoints.Add(segPoint.Id);
                    SetDependencies(segPoint.Id, listStiff);

                    return true;
                }
            }
        }

        return false;
    }
}
