using CI.Geometry3D;

namespace PrideZa.Geometry3D
{
  /// <summary>
  /// Gives the polyline a plate's outline is built in.
  /// </summary>
  public static class Polyline3DFactory
  {
    /// <summary>The outline itself, to which the caller adds its segments.</summary>
    public static IPolyLine3D CreateWithOffset(IPolyLine3D outline) => outline;
  }
}
