using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Geometry
{
  /// <summary>
  /// Outlines kept in one turning sense against their plate's system.
  /// </summary>
  public static class GeomMatrixUtils
  {
    /// <summary>Turns the plate's outline clockwise about its system's z axis when it is not; true when it was reversed.</summary>
    public static bool AsClockwise(IPlate plate)
    {
      var points = GeomOperation.GetPoints(plate.Region.Outline);
      if (points.Count < 3)
      {
        return false;
      }
      if ((GeomOperation.GetNormal(points) | plate.LCS.AxisZ) > 0)
      {
        plate.Region.Outline = plate.Region.Outline.ReversePolyline();
        return true;
      }
      return false;
    }
  }
}
