using CI.Geometry3D;
using WM = System.Windows.Media.Media3D;

namespace StructuralModelTools
{
  /// <summary>
  /// Points found on planes.
  /// </summary>
  public static class Plane3DExt
  {
    /// <summary>The point where the line through the point in the direction meets the plane.</summary>
    public static WM.Point3D PointOnPlaneByVectorAndPoint(Plane3D plane, WM.Point3D point, WM.Vector3D direction) => plane.GetIntersection(point, direction);
  }
}
