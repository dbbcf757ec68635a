/*
 * Builds a stiffener plate as an IPlate: an outline from the definition's shape, placed by a
 * coordinate system, cut against beam flanges, with welded edges traced along the coupled beam's
 * uncoiled segments. CreateStiffenerPlate hands owner-shaped plates to BuildStiffenerPlate and
 * rejects a beam whose width reaches the plate's size. Otherwise it draws a rectangle or circle in
 * the plate's local XY plane and moves it to global space. Each weld-edge vertex comes from a
 * segment point flattened into the plate plane and cast as a ray from the plate origin onto the
 * flange mid-plane. Every weld gets a plate edge and a beam edge; ClipPolyLinePair either clips
 * the pair, or the beam edge is shifted onto the flange's outer plane.
 */
using CI.Geometry3D;
using System;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using WM = System.Windows.Media.Media3D;
using Point3D = CI.Geometry3D.Point3D;

namespace SyneLin.Connections.Commands
{
    public sealed partial class StiffenerCommand : ConnectionCommandBase
    {

		/// <summary>
		/// Defines stiffener plate with weld
		/// </summary>
		/// <param name="coordinateSystem">Coordinate system (position and orientation) of a stiffener plate</param>
		/// <param name="param">Stiffener definition together with the coupled beam</param>
		/// <returns>Plate with welds</returns>
		internal static IPlate CreateStiffenerPlate(Matrix44 coordinateSystem, ConnectionContext param)
        {
            // Holds the size the beam width is checked against; it stays 0.0 for any shape not
            // handled below.
            double limitAngle = 0.0;

            if (param.Definition.StiffenerType == PlateShapeCode.Rectangular)
            {
                // Rectangle diagonal, so width 30 and height 40 give 50.
                limitAngle = Math.Sqrt(param.Definition.StiffenerHeight * param.Definition.StiffenerHeight + param.Definition.StiffenerWidth * param.Definition.StiffenerWidth);
            }
            else if (param.Definition.StiffenerType == PlateShapeCode.Circle)
            {
                limitAngle = param.Definition.StiffenerDiameter;
            }
            else if (param.Definition.StiffenerType == PlateShapeCode.OwnerShape)
            {
                // Owner-shaped plates skip the width check and everything below;
                // BuildStiffenerPlate produces the whole result.
                return BuildStiffenerPlate(coordinateSystem, param);
            }

            IConnectedBeam coupled = param.coupledBeam;
            // evaluate if the stiffener can be defined completely
            if (GetBeamWidth(coupled) >= limitAngle)
            {
                // The test is inclusive, so a beam width of exactly 50 against the 50 diagonal
                // above already throws.
                throw new InvalidStiffenerLocationException(Resources.SR.ExceptionClassStiffenerCommandStiffenerCannotBePositioned);
            }
            IPlate output = new Plate();

            // Definition, placement, thickness and weld type are copied onto the new plate before
            // its outline is drawn.
            output.Definition = param.Definition;
            output.PartType = ConnectionPartType.Stiffener;
            output.CoordinateSystem = coordinateSystem;
            output.Thickness = param.StiffenerThickness;
            output.WeldType = param.weldType;

            // Segments are added straight to the plate's own contour, so the outline is built in
            // place.
            IPolyLine3D outLine = output.Geometry.ContourOutline;

            if (param.Definition.StiffenerType == PlateShapeCode.Rectangular)
            {
                
                double w = param.Definition.StiffenerWidth;
                double h = param.Definition.StiffenerHeight;

                // Corners are given in the plate's local XY plane, centred on its origin and
                // counter-clockwise from bottom-left, then moved to global space by the matrix.
                var p1 = Point3DExtensions.TransformByMatrix(coordinateSystem, new Point3D(-0.5 * w, -0.5 * h, 0));
                var p2 = Point3DExtensions.TransformByMatrix(coordinateSystem, new Point3D(0.5 * w, -0.5 * h, 0));
                var p3 = Point3DExtensions.TransformByMatrix(coordinateSystem, new Point3D(0.5 * w, 0.5 * h, 0));
                var p4 = Point3DExtensions.TransformByMatrix(coordinateSystem, new Point3D(-0.5 * w, 0.5 * h, 0));

                outLine.AddSegment(LineSegment3D.New(p1, p2));
                outLine.AddSegment(LineSegment3D.New(p2, p3));
                outLine.AddSegment(LineSegment3D.New(p3, p4));
                outLine.AddSegment(LineSegment3D.New(p4, p1));
            }
            else if (param.Definition.StiffenerType == PlateShapeCode.Circle)
            {
                double d = param.Definition.StiffenerDiameter;

                // Four quadrant points lie on the local circle of radius d/2; each arc passes
                // through three of them, so the two arcs make the full circle.
                var p1 = Point3DExtensions.TransformByMatrix(coordinateSystem, new Point3D(0.5 * d, 0, 0));
                var p2 = Point3DExtensions.TransformByMatrix(coordinateSystem, new Point3D(0, 0.5 * d, 0));
                var p3 = Point3DExtensions.TransformByMatrix(coordinateSystem, new Point3D(-0.5 * d, 0, 0));
                var p4 = Point3DExtensions.TransformByMatrix(coordinateSystem, new Point3D(0, -0.5 * d, 0));

                ArcSegment3D arc1 = ArcSegment3D.New(p1, p2, p3);
                ArcSegment3D arc2 = ArcSegment3D.New(p3, p4, p1);

                outLine.AddSegment(arc1);
                outLine.AddSegment(arc2);
            }
            else
            {
                // Reached by a shape other than rectangle or circle that got past the width check.
                throw new InvalidOperationException(Resources.SR.ExceptionClassStiffenerCommandMethodGetStiffenerUnknownType);
            }

            // The plate is replaced by what the tool returns, so the welds below refer to the cut
            // plate.
            output = param.Connection.Tools.IntersectPlateWithBeamFlangeCloseToCoupled(param.sidesMask, output);

            PolyLine3D weldedEdges = new PolyLine3D();
            IUncoiledSegment segment = coupled.UncoiledSegments[0];
            // The first segment's start point is flattened onto the plate plane by zeroing its
            // local Z and transforming it back.
            IPoint3D previous = Point3DExtensions.TransformByInverseMatrix(coordinateSystem, new Point3D(segment.Segment.StartPoint));
            previous.Z = 0.0;
            previous = Point3DExtensions.TransformByMatrix(coordinateSystem, previous);
            WM.Point3D origin = GeomOperation.ToMediaPoint(coordinateSystem.Origin);
            // The ray runs from the plate origin towards the flattened point, and its hit on the
            // flange mid-plane gives the first weld-edge vertex.
            WM.Vector3D direction = WM.Point3D.Subtract(GeomOperation.ToMediaPoint(previous), origin);
            direction.Normalize();
            WM.Point3D point = GeomOperation.IntersectLineWithPlane(segment.Flange.MidPlane, origin, direction);
            // A non-zero offset moves the vertex along the ray: an offset of 5 pushes it 5 units
            // further from the origin, and a negative one pulls it back.
            if (!GeomOperation.IsZero(param.Definition.Offset, 1e-09))
            {
                point = WM.Point3D.Add(point, WM.Vector3D.Multiply(param.Definition.Offset, direction));
            }
            // The result is written into the existing point object rather than into a new one.
            GeomOperation.CopyTo(point, previous);

            IPoint3D next = null;
            // A single segment is traced here too, as closing a chain of one point adds no edge.
            for (int index = 0; index < Math.Max(coupled.UncoiledSegments.Count - 1, 1); index++)
            {
                segment = coupled.UncoiledSegments[index];
                // Each later vertex comes from a segment's end point, treated the same way as the
                // first.
                next = Point3DExtensions.TransformByInverseMatrix(coordinateSystem, new Point3D(segment.Segment.EndPoint));
                next.Z = 0.0;
                next = Point3DExtensions.TransformByMatrix(coordinateSystem, next);
                WM.Vector3D nextDirection = WM.Point3D.Subtract(GeomOperation.ToMediaPoint(next), origin);
                nextDirection.Normalize();
                point = GeomOperation.IntersectLineWithPlane(segment.Flange.MidPlane, origin, nextDirection);
                if (!GeomOperation.IsZero(param.Definition.Offset, 1e-09))
                {
                    point = WM.Point3D.Add(point, WM.Vector3D.Multiply(param.Definition.Offset, nextDirection));
                }
                GeomOperation.CopyTo(point, next);

                // Edges link consecutive vertices, so weldedEdges forms a chain starting at the
                // first segment's start.
                LineSegment3D edge = LineSegment3D.New(previous, next);
                weldedEdges.AddSegment(edge);
                previous = next;

                // Fetches the weld for this segment's flange and the cut plate; its geometry is
                // set below.
                IWeld weld = param.Connection.Tools.GetMainWeld(param.sidesMask, segment.Flange, output, param.Definition.Weld);
                // The shift runs from the vertex to the flange's outer plane along that plane's
                // normal, giving the offset between the plate edge and the beam face.
                WM.Vector3D shift = WM.Point3D.Subtract(GeomOperation.IntersectLineWithPlane(segment.Flange.OuterPlane, point, segment.Flange.OuterPlane.Normal), point);

                WeldGeometry geometry = new WeldGeometry();
                PolyLine3D plateEdge = new PolyLine3D();
                plateEdge.AddSegment(edge);
                // The beam edge starts as a copy of the plate edge.
                PolyLine3D beamEdge = new PolyLine3D(plateEdge);
                (PolyLine3D, PolyLine3D) clipped = ClipPolyLinePair(plateEdge, beamEdge, shift, segment);
                // When ClipPolyLinePair returns no pair, the copy is only moved by the shift;
                // otherwise its pair replaces both edges.
                if (clipped.Item1 is null && clipped.Item2 is null)
                {
                    GeomOperation.Move(beamEdge, shift);
                }
                else
                {
                    plateEdge = clipped.Item1;
                    beamEdge = clipped.Item2;
                }
                geometry.BeamEdge = beamEdge;
                geometry.PlateEdge = plateEdge;
                weld.WeldGeometry = geometry;
            }

            // The chain is closed once all vertices are traced; the weld below reads the chain's
            // final segment as its edge.
            weldedEdges.Close();

            // The final segment of several gets its weld here, and only when a weld type is set;
            // a single segment got its weld in the loop.
            if (param.Definition.Weld.WeldType != WeldTypeCode.None && coupled.UncoiledSegments.Count > 1)
            {
                segment = coupled.UncoiledSegments[coupled.UncoiledSegments.Count - 1];
                IWeld lastWeld = param.Connection.Tools.GetMainWeld(param.sidesMask, segment.Flange, output, param.Definition.Weld);
                // This weld's edge is the last segment of the closed chain, and its shift is
                // measured from that edge's end point to the last flange's outer plane.
                ILineSegment3D lastEdge = weldedEdges.Segments[weldedEdges.Segments.Count - 1] as ILineSegment3D;
                point = GeomOperation.ToMediaPoint(lastEdge.EndPoint);
                WM.Vector3D lastShift = WM.Point3D.Subtract(GeomOperation.IntersectLineWithPlane(segment.Flange.OuterPlane, point, segment.Flange.OuterPlane.Normal), point);

                WeldGeometry lastGeometry = new WeldGeometry();
                PolyLine3D lastPlateEdge = new PolyLine3D();
                lastPlateEdge.AddSegment(lastEdge);
                PolyLine3D lastBeamEdge = new PolyLine3D(lastPlateEdge);
                (PolyLine3D, PolyLine3D) lastClipped = ClipPolyLinePair(lastPlateEdge, lastBeamEdge, lastShift, segment);
                if (lastClipped.Item1 is null && lastClipped.Item2 is null)
                {
                    // Same rule as in the loop: with no clipped pair, the copied edge is moved
                    // onto the outer plane.
                    GeomOperation.Move(lastBeamEdge, lastShift);
                }
                else
                {
                    lastPlateEdge = lastClipped.Item1;
                    lastBeamEdge = lastClipped.Item2;
                }
                lastGeometry.BeamEdge = lastBeamEdge;
                lastGeometry.PlateEdge = lastPlateEdge;
                lastWeld.WeldGeometry = lastGeometry;
            }

            // The chain is stored on the plate as its welded edges, after every weld has read from
            // it.
            output.Geometry.WeldedEdges = weldedEdges;

            return output;
        }
    }
}
