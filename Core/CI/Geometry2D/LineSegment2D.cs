using System.Windows;

namespace CI.Geometry2D
{
  /// <summary>
  /// A straight segment of a 2D polyline.
  /// </summary>
  public class LineSegment2D : ISegment2D
  {
    public LineSegment2D()
    {
    }

    public LineSegment2D(Point endPoint)
    {
      EndPoint = endPoint;
    }

    public Point EndPoint { get; set; }
  }
}
