using CI.Geometry3D;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate's faces: its mid-plane moved half its thickness to one side.
  /// </summary>
  public static class PlateSurfaceExtensions
  {
    /// <summary>The face of the plate on the side of the point.</summary>
    public static PlateSurface GetSurface(this IPlate plate, ref WM.Point3D point) => Face(plate, ref point, true);

    /// <summary>The face of the plate away from the point.</summary>
    public static PlateSurface GetOuterSurface(this IPlate plate, ref WM.Point3D point) => Face(plate, ref point, false);

    private static PlateSurface Face(IPlate plate, ref WM.Point3D point, bool towards)
    {
      Plane3D mid = plate.Plane;
      double side = mid.GetDistanceToPoint(ref point) >= 0 ? 1.0 : -1.0;
      if (!towards)
      {
        side = -side;
      }
      Plane3D face = mid.MoveAlongZ(side * plate.Thickness / 2.0);
      return new PlateSurface(plate, face.Point, face.Normal);
    }
  }
}
