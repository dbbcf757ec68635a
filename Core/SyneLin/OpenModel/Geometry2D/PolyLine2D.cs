using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry2D
{
  /// <summary>
  /// A polyline in a plane: its start point and its segments, each to its end point.
  /// </summary>
  public class PolyLine2D
  {
    public Point2D StartPoint { get; set; }

    public List<Segment2D> Segments { get; set; } = new List<Segment2D>();
  }
}
