using CI.Geometry3D;
using WM = System.Windows.Media.Media3D;

namespace StructuralModelTools
{
  /// <summary>
  /// Points set into systems.
  /// </summary>
  public static class Point3DExt
  {
    /// <summary>Puts the system's origin at the point.</summary>
    public static void Set(Matrix44 system, WM.Point3D point) => system.Origin = new Point3D(point.X, point.Y, point.Z);
  }
}
