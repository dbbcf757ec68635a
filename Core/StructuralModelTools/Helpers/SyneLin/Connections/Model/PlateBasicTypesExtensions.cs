using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace StructuralModelTools.Helpers.SyneLin.Connections.Model.PlateBasicTypesExtensions
{
  /// <summary>
  /// Segments of outlines found by their direction.
  /// </summary>
  public static class PlateBasicTypesExtensions
  {
    /// <summary>
    /// The segment of the list most nearly parallel to the line; cosAngle is then one less the
    /// absolute cosine of their angle (0 for parallel ones).
    /// </summary>
    public static ISegment3D FindParallelSegment(this IEnumerable<ISegment3D> segments, StraightLine line, ref double cosAngle, double tolerance)
    {
      ISegment3D best = null;
      double bestDeviation = double.MaxValue;
      var d = line.Direction;
      d.Normalize();
      foreach (var segment in segments)
      {
        var v = segment.Vector();
        if (v.Length < tolerance)
        {
          continue;
        }
        v.Normalize();
        double deviation = 1.0 - System.Math.Abs(System.Windows.Media.Media3D.Vector3D.DotProduct(v, d));
        if (deviation < bestDeviation)
        {
          bestDeviation = deviation;
          best = segment;
        }
      }
      cosAngle = best == null ? 1.0 : (bestDeviation <= tolerance ? 0.0 : bestDeviation);
      return best;
    }
  }
}
