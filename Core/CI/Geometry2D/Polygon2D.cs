using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
  /// <summary>
  /// A polygon of planar points kept in a list.
  /// </summary>
  public class Polygon2D : List<Point>, IPolygon2D
  {
    public Polygon2D()
    {
    }

    /// <summary>
    /// A copy of the points of the source polygon.
    /// </summary>
    public Polygon2D(IEnumerable<Point> source)
      : base(source)
    {
    }

    /// <summary>The polyline through the points, back to the first.</summary>
    IPolyLine2D IRegion2D.Outline => this.ToPolyLine();

    /// <summary>
    /// The pieces of the polyline offset by the distance (outward when positive, for a polygon
    /// turning counter-clockwise), scaled to integers as the data gives.
    /// </summary>
    public static IEnumerable<IPolyLine2D> Offset(OffsetData data, IPolyLine2D polyline, double delta, ClipperLib.JoinType joinType, ClipperLib.EndType endType, double limit, bool closed, double miterLimit)
    {
      var clipper = new ClipperController(data.Decimals, data.Scale, data.Log);
      return clipper.Offset(polyline, delta, joinType, endType, limit, closed, miterLimit);
    }

    public Rect Bounds
    {
      get
      {
        var bounds = Rect.Empty;
        foreach (var point in this)
        {
          bounds.Union(point);
        }

        return bounds;
      }
    }
  }
}
