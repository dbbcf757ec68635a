/*
 * Finds the plane in which a beam's stiffeners lie and builds a new stiffener plate.
 * GetStiffenerPlane collects corner points from the existing stiffeners and fits a plane through
 * three of them. If it finds too few stiffeners or points, it falls back to the member's own
 * plane. BuildStiffenerPlate turns the built outline into a plate, registers it on the connection
 * and welds it along the reported edges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.Geometry3D;
using SyneLin.Connections.Geometry;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Commands
{
    public sealed partial class StiffenerCommand : ConnectionCommandBase
    {
        private static Plane3D GetStiffenerPlane(IConnectedBeam beam)
        {
            ICollection<IPlate> stiffeners = beam.StiffeningThisMember.GetPlates();
            // If supported edges exist, only stiffeners whose outline contains one of their
            // segments are kept; a null or empty collection keeps every stiffener.
            var supportagems = beam.SupportedEdges;
            if (supportagems != null && supportagems.Count() > 0)
            {
                var supportedSegments = from p in supportagems select p.Segment;
                stiffeners = stiffeners.Where(s => supportedSegments.Any(seg => s.Region.Outline.Segments.Contains(seg))).ToList();
            }
            if (stiffeners.Count() <= 1)
                return beam.Member.Plane;
            var middleOfMember = GeomOperation.GetPointOnSegment(beam.Segment, 0.5).ToPoint3D();
            // This reference plane passes through the segment midpoint and has the beam axis as
            // its normal.
            var memberPlane = new Plane3D(middleOfMember, beam.Axis.Direction);

            var minPoint = stiffeners.First().Region.Outline.Segments[1].EndPoint;

            // The side on which the first stiffener's segment 1 ends decides, for every stiffener,
            // which endpoint of segments 1 and 3 is used.
            bool isOutwards = PlaneUtils.GetSignedDistance(memberPlane, minPoint) < 0;

            Func<ISegment3D, IPoint3D> getClearPoint, getOppositePoint;
            if (isOutwards)
            {
                getClearPoint = x => x.EndPoint;
                getOppositePoint = x => x.StartPoint;
            }
            else
            {
                getClearPoint = x => x.StartPoint;
                getOppositePoint = x => x.EndPoint;
            }

            // Each stiffener adds two points; the distance paired with each point is never read
            // below.
            var orderedPoints = new List<Tuple<double,IPoint3D>>();
            foreach (var st in stiffeners)
            {
                var clearSeg = st.Region.Outline.Segments[1];
                var clearIntersection = PlaneUtils.GetIntersection(memberPlane, clearSeg as ILineSegment3D);
                var clearPoint = getClearPoint(clearSeg);
                var distClear = (clearIntersection - clearPoint.ToPoint3D()).Length;
                orderedPoints.Add(Tuple.Create(distClear, clearPoint));

                var sideSeg = st.Region.Outline.Segments[3];
                var oppIntersection = PlaneUtils.GetIntersection(memberPlane, sideSeg as ILineSegment3D);
                var endPoint = getOppositePoint(sideSeg);
                var distOpp = (oppIntersection - endPoint.ToPoint3D()).Length;
                orderedPoints.Add(Tuple.Create(distOpp, endPoint));
            }

            // Corners shared by neighbouring stiffeners are merged, so repeats cannot count as
            // separate points.
            var points = orderedPoints.Distinct((x, y) => x.Item2.Equals(y.Item2)).Select(x => x.Item2).ToArray();

            if (points.Length < 3)
                return beam.Member.Plane;

            var line = LineUtils.CreateFromPoints(points[0], points[1]);
            double u = 0;

            // Scans from the last point down to index 2, so with points A, B, C, D, point D is
            // tried before C; the first point whose check returns false gives the plane.
            for (int i = points.Length - 1; i >= 2; i--)
            {
                if (line.GetDistanceFromPoint(points[i], ref u, 0.0001, 0.0001, false) == false)
                    return PlaneUtils.CreateFromThreePoints(points[0].ToPoint3D(), points[1].ToPoint3D(), points[i].ToPoint3D());
            }

            return beam.Member.Plane;
        }

        private static IPlate BuildStiffenerPlate(Matrix44 plane2, ConnectionContext context)
        {
            IList<(IPlate, int)> edges;
            var polyline = GeometryUtils.GetStiffnerOutline(BuildStiffenerPolyLine(context.Beam, context.Definition.Width, plane2, out edges), plane2);
            IPlate stiffener = new RctPlate();
            stiffener.Definition = context.Definition;
            stiffener.PartType = ConnectionPartType.Stiffener;
            stiffener.Plane = plane2;
            stiffener.Thickness = context.Thickness;
            stiffener.Material = context.Material;
            stiffener.Region.Outline = polyline;
            var clockwise = GeomMatrixUtils.AsClockwise(stiffener);
            // The instance returned by the connection replaces the local one, so the welds attach
            // to the registered plate.
            stiffener = context.Connection.Plates.Add(context.Member, stiffener);

            foreach (var edge in edges)
            {
                var plate = edge.Item1;
                int edgeIndex = edge.Item2;
                // Each edge pairs an adjacent plate with the outline edge index to weld along.
                WeldTools.CreateStiffnerWeldToMemberEdge(context.Member, context.Connection, stiffener, plate, context.Definition.Weld, new[] { edgeIndex }, false);
            }
            return stiffener;
        }
    }
}
