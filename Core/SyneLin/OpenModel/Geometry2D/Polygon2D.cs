using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry2D
{
  /// <summary>
  /// A polygon, or a curve of a material (a diagram), by its points.
  /// </summary>
  public class Polygon2D
  {
    public List<Point2D> Points { get; set; } = new List<Point2D>();
  }
}
