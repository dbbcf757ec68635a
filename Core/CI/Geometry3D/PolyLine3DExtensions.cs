using System.Collections.Generic;
using System.Linq;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
  /// <summary>
  /// Operations on 3D polylines: moving, reversing, locating points against them and making
  /// polygons of them.
  /// </summary>
  public static class PolyLine3DExtensions
  {
    /// <summary>Moves every point of the polyline by the vector.</summary>
    public static void Move(this IPolyLine3D polyline, WM.Vector3D vector) => GeomOperation.Move(polyline, vector);

    /// <summary>The polyline in the system's xy plane.</summary>
    public static CI.Geometry2D.IPolyLine2D ConvertTo2D(this IPolyLine3D polyline, IMatrix44 lcs) => CI.Geometry2D.GeometryTools.ConvertTo2D(polyline, lcs);

    /// <summary>The segment's unit direction.</summary>
    public static Vector3D GetVectorX(this ISegment3D segment) => GeomOperation.GetVectorX(segment);

    public static void Translate(this IPolyLine3D polyline, WM.Vector3D vector) => GeomOperation.Move(polyline, vector);

    /// <summary>A copy of the polyline running the other way.</summary>
    public static PolyLine3D ReversePolyline(this IPolyLine3D polyline)
    {
      var result = new PolyLine3D();
      for (int i = polyline.Segments.Count - 1; i >= 0; i--)
      {
        ISegment3D s = polyline.Segments[i];
        result.Add(s is IArcSegment3D arc
          ? new ArcSegment3D(new Point3D(arc.EndPoint), new Point3D(arc.Point), new Point3D(arc.StartPoint))
          : new LineSegment3D(new Point3D(s.EndPoint), new Point3D(s.StartPoint)));
      }
      return result;
    }

    public static IPolyLine3D IInverted(this IPolyLine3D polyline) => polyline.ReversePolyline();

    /// <summary>The polyline of the segments.</summary>
    public static PolyLine3D ToPolyLine3D(this IEnumerable<ISegment3D> segments) => new PolyLine3D(segments);

    /// <summary>Where the point lies against the closed outline: on an edge (SegmentCrossed), Inside or Outside.</summary>
    public static IntersectionResults ContainsPoint(this IPolyLine3D outline, IPoint3D point, double tolerance, double parameterTolerance, bool extend)
    {
      return GeomOperation.GetPointPosition(outline, point, tolerance);
    }

    public static IntersectionResults GetPointPosition(this IPolyLine3D outline, IPoint3D point, double tolerance) => GeomOperation.GetPointPosition(outline, point, tolerance);

    /// <summary>
    /// Where the point lies against the closed outline, as the clash checks read it: FoundNoCrossing
    /// when it is outside, PointsNotAtSameSide when it is off the outline's plane, else Inside or
    /// SegmentCrossed.
    /// </summary>
    public static IntersectionResults IntersectsWithPointWithDistance(this IPolyLine3D outline, IPoint3D point, double distance, double parameterTolerance, bool extend)
    {
      var points = GeomOperation.GetPoints(outline);
      if (points.Count >= 3)
      {
        Vector3D n = GeomOperation.GetNormal(points).Normalize;
        if (System.Math.Abs((point - points[0]) | n) > distance)
        {
          return IntersectionResults.PointsNotAtSameSide;
        }
      }
      IntersectionResults r = GeomOperation.GetPointPosition(outline, point, distance);
      return r == IntersectionResults.Outside ? IntersectionResults.FoundNoCrossing : r;
    }

    public static Polygon3D ConvertToPolygon3D(this IPolyLine3D polyline) => new Polygon3D(polyline);

    public static Polygon3D ToPolygon3D(this IPolyLine3D polyline) => new Polygon3D(polyline);

    public static Polygon3D ConvertToPolygon(this IPolyLine3D polyline) => new Polygon3D(polyline);

    /// <summary>The segments' points with the polyline's vertices in order.</summary>
    public static IEnumerable<IPoint3D> GetPoints(this IPolyLine3D polyline) => GeomOperation.GetPoints(polyline);
  }
}
