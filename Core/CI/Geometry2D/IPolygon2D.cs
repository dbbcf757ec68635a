using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
  /// <summary>
  /// A closed or open polygon of planar points, in their order, with its bounding rectangle.
  /// </summary>
  public interface IPolygon2D : IList<Point>
  {
    Rect Bounds { get; }
  }
}
