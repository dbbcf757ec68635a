using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
  /// <summary>
  /// A bounded straight line between two points.
  /// </summary>
  public class Line3D
  {
    public Line3D()
    {
    }

    public Line3D(WM.Point3D p1, WM.Point3D p2)
    {
      P1 = p1;
      P2 = p2;
    }

    public WM.Point3D P1 { get; set; }

    public WM.Point3D P2 { get; set; }
  }
}
