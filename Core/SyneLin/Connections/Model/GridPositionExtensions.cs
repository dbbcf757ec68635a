using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A connector's position in its grid as the analysis reads it: the grid-plane point (y, z) of the connector's
  /// point (0, y, z).
  /// </summary>
  public static class GridPositionExtensions
  {
    public static System.Windows.Point InGridPlane(this IPoint3D positionInGrid) => new System.Windows.Point(positionInGrid.Y, positionInGrid.Z);
  }
}
