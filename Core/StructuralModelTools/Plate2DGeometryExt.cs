using CI.Geometry3D;
using SyneLin.Connections.Model;
using WM = System.Windows.Media.Media3D;

namespace StructuralModelTools
{
  /// <summary>
  /// A plate's planes.
  /// </summary>
  public static class Plate2DGeometryExt
  {
    /// <summary>The plate's face on the side of the point.</summary>
    public static Plane3D GetPlane(IPlate plate, ref WM.Point3D point) => plate.GetSurface(ref point);
  }
}
