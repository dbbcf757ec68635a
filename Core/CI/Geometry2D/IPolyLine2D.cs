using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
  /// <summary>
  /// A 2D polyline: a start point and the segments that follow it.
  /// </summary>
  public interface IPolyLine2D
  {
    Point StartPoint { get; set; }

    IList<ISegment2D> Segments { get; }

    /// <summary>The number of segments.</summary>
    int Count => Segments.Count;
  }
}
