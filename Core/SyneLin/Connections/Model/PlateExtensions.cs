using System;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Relations between a connection's plates.
  /// </summary>
  public static class PlateExtensions
  {
    /// <summary>
    /// True when the planes of the two plates are parallel: their normals (the systems' z axes)
    /// make an angle of at most angleTolerance (rad) or of at least pi less it.
    /// </summary>
    public static bool IsParallelTo(this IPlate plate, IPlate other, double angleTolerance = 1e-6)
    {
      Vector3D a = plate.LCS.AxisZ, b = other.LCS.AxisZ;
      double cx = (a.DirectionY * b.DirectionZ) - (a.DirectionZ * b.DirectionY);
      double cy = (a.DirectionZ * b.DirectionX) - (a.DirectionX * b.DirectionZ);
      double cz = (a.DirectionX * b.DirectionY) - (a.DirectionY * b.DirectionX);
      double dot = (a.DirectionX * b.DirectionX) + (a.DirectionY * b.DirectionY) + (a.DirectionZ * b.DirectionZ);
      double angle = Math.Atan2(Math.Sqrt((cx * cx) + (cy * cy) + (cz * cz)), Math.Abs(dot));
      return angle <= angleTolerance;
    }
  }
}
