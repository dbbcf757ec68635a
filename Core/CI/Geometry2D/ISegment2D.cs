using System.Windows;

namespace CI.Geometry2D
{
  /// <summary>
  /// A segment of a 2D polyline, running from the end of the previous segment to EndPoint.
  /// </summary>
  public interface ISegment2D
  {
    Point EndPoint { get; set; }
  }
}
