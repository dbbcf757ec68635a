using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// Distances, projections and vectors of points and segments that the connection checks measure.
    /// </summary>
    public static class AnalyticGeometryCalculator
    {
        public static IPoint3D ConvertPointToIPoint3D(IPoint3D point)
        {
            return new Point3D(point.X, point.Y, point.Z);
        }

        /// <summary>A point of a section's plane as a 3D point in that plane (Z = 0).</summary>
        public static IPoint3D ConvertPointToIPoint3D(System.Windows.Point point)
        {
            return new Point3D(point.X, point.Y, 0.0);
        }

        public static Vector3D GetVectorFromPoints(IPoint3D from, IPoint3D to)
        {
            return GeomOperation.Subtract(to, from);
        }

        public static Vector3D GetVectorFromSegment(this ISegment3D segment)
        {
            return GetVectorFromPoints(segment.StartPoint, segment.EndPoint);
        }

        public static double Point2PointDistanceIn3D(IPoint3D a, IPoint3D b)
        {
            return GeomOperation.GetLength(a, b);
        }

        /// <summary>The distance of the two points' projections on the XY plane.</summary>
        public static double Point2PointDistanceIn2D(IPoint3D a, IPoint3D b)
        {
            return Math.Sqrt(Math.Pow(b.X - a.X, 2) + Math.Pow(b.Y - a.Y, 2));
        }

        /// <summary>
        /// The distance of the point from the line through a and b, when the point's foot lies on the
        /// segment between them; false (and no distance) when it lies outside.
        /// </summary>
        public static bool Point2LineProjectionDistanceIn3D(IPoint3D point, IPoint3D a, IPoint3D b, out double distance)
        {
            Vector3D ab = GetVectorFromPoints(a, b);
            Vector3D ap = GetVectorFromPoints(a, point);
            double lengthSquared = ab | ab;
            distance = 0.0;
            if (lengthSquared <= 0.0)
            {
                return false;
            }

            double t = (ap | ab) / lengthSquared;
            if (t < -1e-9 || t > 1.0 + 1e-9)
            {
                return false;
            }

            distance = (ap - ab * t).Magnitude;
            return true;
        }

        /// <summary>The angle (radians) between the vectors; with inPlane, of their XY projections.</summary>
        public static double GetAngleBetweenVectors(Vector3D a, Vector3D b, bool inPlane)
        {
            Vector3D u = inPlane ? new Vector3D(a.DirectionX, a.DirectionY, 0) : a;
            Vector3D v = inPlane ? new Vector3D(b.DirectionX, b.DirectionY, 0) : b;
            return GeomOperation.GetAngle(u, v);
        }

        /// <summary>
        /// The point moved along the normal onto the plane through the system's origin, in the system
        /// (its Z is then 0).
        /// </summary>
        public static IPoint3D FlattenPointToPlane(IPoint3D point, Vector3D normal, IMatrix44 lcs)
        {
            Vector3D n = normal.Normalize;
            double d = GetVectorFromPoints(lcs.Origin, point) | n;
            IPoint3D onPlane = new Point3D(point.X - n.DirectionX * d, point.Y - n.DirectionY * d, point.Z - n.DirectionZ * d);
            IPoint3D local = lcs.TransformToLCS(onPlane);
            return new Point3D(local.X, local.Y, 0.0);
        }

        /// <summary>The segments with their Z dropped.</summary>
        public static IList<ISegment3D> FlattenSegments(IList<ISegment3D> segments)
        {
            return segments.Select(s => (ISegment3D)new LineSegment3D(new Point3D(s.StartPoint.X, s.StartPoint.Y, 0), new Point3D(s.EndPoint.X, s.EndPoint.Y, 0))).ToList();
        }

        /// <summary>The normal of a concrete block's top face, from its outline's first two edges.</summary>
        public static Vector3D GetCrtBlockNormVec(this IConcreteBlock concreteBlock)
        {
            Vector3D a = concreteBlock.Geometry.Outline.Segments[0].GetVectorFromSegment();
            Vector3D b = concreteBlock.Geometry.Outline.Segments[1].GetVectorFromSegment();
            return (a * b).Normalize;
        }
    }
}
