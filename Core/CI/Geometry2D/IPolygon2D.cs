using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
  /// <summary>
  /// A closed or open polygon of planar points, in their order, with its bounding rectangle.
  /// </summary>
  public interface IPolygon2D : IList<Point>, IRegion2D
  {
    Rect Bounds { get; }

    /// <summary>Reverses the order of the points.</summary>
    void Reverse();
  }
}
