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

    /// <summary>The polyline's length (its arcs by eight chords each).</summary>
    double Length
    {
      get
      {
        var points = PolyLine2D.GetPoints(this);
        double length = 0.0;
        for (int i = 1; i < points.Count; i++)
        {
          length += System.Math.Sqrt(System.Math.Pow(points[i].Y - points[i - 1].Y, 2) + System.Math.Pow(points[i].Z - points[i - 1].Z, 2));
        }
        return length;
      }
    }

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
