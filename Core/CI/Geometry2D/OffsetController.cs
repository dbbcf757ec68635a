using System.Collections.Generic;
using ClipperLib;

namespace CI.Geometry2D
{
  /// <summary>
  /// Offsets of polylines (by the clipping library's offsetting, at the given precision).
  /// </summary>
  public class OffsetController
  {
    private readonly ClipperController clipper;

    public OffsetController(double decimals, double scale, bool log)
    {
      clipper = new ClipperController(decimals, scale, log);
    }

    /// <summary>The polyline offset by delta (outward for a counter-clockwise outline when positive).</summary>
    public IEnumerable<IPolyLine2D> BuildOffset(IPolyLine2D polyline, double delta, JoinType joinType, EndType endType, double limit, bool closed, double miterLimit)
    {
      return clipper.Offset(polyline, delta, joinType, endType, limit, closed, miterLimit);
    }
  }
}
