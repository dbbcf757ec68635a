using CI.Geometry3D;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Geometry
{
  /// <summary>
  /// Straight lines made through points.
  /// </summary>
  public static class LineUtils
  {
    public static StraightLine CreateFromPoints(IPoint3D a, IPoint3D b)
    {
      WM.Point3D point = a.ToPoint3D();
      WM.Vector3D direction = b.ToPoint3D() - point;
      return new StraightLine(ref point, ref direction);
    }
  }
}
