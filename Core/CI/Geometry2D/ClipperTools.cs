using System.Collections.Generic;

namespace CI.Geometry2D
{
  /// <summary>
  /// Offsets of 2D polylines through the clipper.
  /// </summary>
  public static class ClipperTools
  {
    public static IEnumerable<IPolyLine2D> OffsetPolyLine(ClipperScale scale, IPolyLine2D polyline, double delta, ClipperLib.JoinType joinType, ClipperLib.EndType endType, double limit, bool closed, double miterLimit)
    {
      return Polygon2D.Offset(scale, polyline, delta, joinType, endType, limit, closed, miterLimit);
    }
  }
}
