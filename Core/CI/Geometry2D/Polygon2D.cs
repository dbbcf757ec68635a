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
