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

    /// <summary>The rectangle around the polyline's points.</summary>
    Rect Bounds
    {
      get
      {
        var rect = Rect.Empty;
        foreach (var p in PolyLine2D.GetPoints(this))
        {
          rect.Union(new Point(p.Y, p.Z));
        }
        return rect;
      }
    }
  }
}
