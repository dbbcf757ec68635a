using CI.Geometry2D;
using CI.Geometry3D;

namespace SyneLin.Connections.Geometry
{
  /// <summary>
  /// Stiffener outlines placed in their plane.
  /// </summary>
  public static class GeometryUtils
  {
    /// <summary>The stiffener's 2D outline placed in the x-y plane of its system.</summary>
    public static IPolyLine3D GetStiffnerOutline(IPolyLine2D outline, IMatrix44 system) => outline.ToPolyLine3D(system);
  }
}
