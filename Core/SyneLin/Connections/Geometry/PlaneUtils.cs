using CI.Geometry3D;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Geometry
{
  /// <summary>
  /// Planes: made through points, met by lines, distances to them.
  /// </summary>
  public static class PlaneUtils
  {
    public static double GetSignedDistance(Plane3D plane, IPoint3D point) => plane.GetDistanceToPoint(point);

    /// <summary>The point where the line through the segment meets the plane (NaN when parallel).</summary>
    public static WM.Point3D GetIntersection(Plane3D plane, ILineSegment3D segment) => plane.GetIntersection(segment);

    /// <summary>The plane through the three points (its normal by the turn from the first to the third).</summary>
    public static Plane3D CreateFromThreePoints(WM.Point3D a, WM.Point3D b, WM.Point3D c) => new Plane3D(a, WM.Vector3D.CrossProduct(b - a, c - a));
  }
}
