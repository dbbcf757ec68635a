using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The helper commands' geometry: points and vectors passed between their kinds, planes and
  /// lines met, outlines' segments found, and the commands' errors.
  /// </summary>
  public static class ScriptHelper
  {
    /// <summary>An error of a helper command with the message.</summary>
    public static COMException CreateCOMException(string message) => new COMException(message);

    /// <summary>An error of a helper command whose message is shown to the user.</summary>
    public static COMException CreateCOMExceptionWithPrepareUserMessage(string message) => new COMException(message);

    public static WM.Point3D GetPlaneIntersection(Plane3D plane, WM.Point3D point, WM.Vector3D direction) => plane.GetIntersection(point, direction);

    public static WM.Point3D GetPlaneIntersection(Plane3D plane, ref StraightLine line) => plane.GetIntersection(line.Point, line.Direction);

    public static Plane3D GetPlane(WM.Point3D point, WM.Vector3D normal) => new Plane3D(point, normal);

    public static double ComputeDistance(IPoint3D a, IPoint3D b) => GeomOperation.GetLength(a, b);

    public static Point3D ToPoint3D(WM.Point3D point) => new Point3D(point.X, point.Y, point.Z);

    public static Point3D ToCIPoint(WM.Point3D point) => new Point3D(point.X, point.Y, point.Z);

    public static Point3D ToCIPoint3D(ref WM.Point3D point) => new Point3D(point.X, point.Y, point.Z);

    public static WM.Point3D ToPoint(IPoint3D point) => new WM.Point3D(point.X, point.Y, point.Z);

    public static WM.Vector3D ToVector(Vector3D vector) => new WM.Vector3D(vector.DirectionX, vector.DirectionY, vector.DirectionZ);

    public static Vector3D ToVector3D(WM.Vector3D vector) => new Vector3D(vector.X, vector.Y, vector.Z);

    public static Point3D ClonePoint(Point3D point) => new Point3D(point.X, point.Y, point.Z);

    public static void MovePoint(Point3D point, ref WM.Vector3D vector) => point.Offset(ref vector);

    public static LineSegment3D GetLine(IPoint3D start, IPoint3D end) => new LineSegment3D(start, end);

    public static WM.Vector3D GetDirection(ILineSegment3D segment) => GeomOperation.GetDirection(segment);

    /// <summary>The member's axis line.</summary>
    public static StraightLine GetBeamDirection(IConnectedBeam beam) => beam.GetLine();

    /// <summary>The vector turned by the angle (rad, right-handed) about the axis.</summary>
    public static Vector3D Rotate(Vector3D vector, Vector3D axis, double angle)
    {
      Vector3D k = axis.Normalize;
      double cos = Math.Cos(angle), sin = Math.Sin(angle);
      return vector * cos + (k * vector) * sin + k * ((k | vector) * (1 - cos));
    }

    /// <summary>A system at the global origin with x along the first vector and y in the plane of the two.</summary>
    public static Matrix44 CreateMatrix(Vector3D axisX, Vector3D axisY)
    {
      Vector3D x = axisX.Normalize;
      Vector3D z = (x * axisY).Normalize;
      return new Matrix44(new Point3D(0, 0, 0), x, z * x, z);
    }

    public static void SetOrigin(Matrix44 matrix, WM.Point3D origin) => matrix.Origin = new Point3D(origin.X, origin.Y, origin.Z);

    /// <summary>Where the point lies against the outline: NoIntersection when outside it, else on an edge or inside.</summary>
    public static IntersectionResults PointInPolygon(IPolyLine3D outline, IPoint3D point, double tolerance, double parameterTolerance, bool extend)
    {
      IntersectionResults r = GeomOperation.GetPointPosition(outline, point, tolerance);
      return r == IntersectionResults.Outside ? IntersectionResults.NoIntersection : r;
    }

    /// <summary>The straight segments lying in the plane (both ends within the tolerance of it).</summary>
    public static IEnumerable<ILineSegment3D> GetSegmentsInPlane(IEnumerable<ISegment3D> segments, Plane3D plane, double tolerance)
    {
      return segments.OfType<ILineSegment3D>().Where(s => Math.Abs(plane.GetDistanceToPoint(s.StartPoint)) <= tolerance && Math.Abs(plane.GetDistanceToPoint(s.EndPoint)) <= tolerance).ToList();
    }

    /// <summary>The segment whose middle is nearest the point; none of none.</summary>
    public static ILineSegment3D GetClosestSegment(IEnumerable<ILineSegment3D> segments, WM.Point3D point)
    {
      return segments.OrderBy(s => (GeomOperation.GetPointOnSegment(s, 0.5).ToPoint3D() - point).Length).FirstOrDefault();
    }

    public static int GetSegmentIndex(IPolyLine3D outline, ISegment3D segment) => outline.Segments.IndexOf(segment);

    public static ISegment3D GetPreviousSegment(IPolyLine3D outline, int index) => outline.Segments[(index - 1 + outline.Segments.Count) % outline.Segments.Count];

    public static ISegment3D GetNextSegment(IPolyLine3D outline, int index) => outline.Segments[(index + 1) % outline.Segments.Count];
  }
}
