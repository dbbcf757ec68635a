using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
  /// <summary>
  /// Intersections with a plane.
  /// </summary>
  public static class Plane3DExtensions
  {
    /// <summary>The point where the line through the point along the direction meets the plane.</summary>
    public static WM.Point3D GetIntersection(Plane3D plane, WM.Point3D point, WM.Vector3D direction) => plane.GetIntersection(point, direction);
  }
}
