using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.Geometry2D
{
  /// <summary>
  /// A 2D polyline of straight and circular arc segments.
  /// </summary>
  public class PolyLine2D : IPolyLine2D
  {
    public PolyLine2D()
    {
    }

    /// <summary>An empty polyline, its room for the given number of segments.</summary>
    public PolyLine2D(int capacity)
    {
    }

    public Point StartPoint { get; set; }

    public void AddSegments(IEnumerable<ISegment2D> segments)
    {
      foreach (var segment in segments)
      {
        Segments.Add(segment);
      }
    }

    public IList<ISegment2D> Segments { get; set; } = new List<ISegment2D>();

    /// <summary>
    /// The polyline's points, each arc given by points at most 1/8 of it apart.
    /// </summary>
    public static List<(double Y, double Z)> GetPoints(IPolyLine2D polyline)
    {
      var result = new List<(double Y, double Z)> { (polyline.StartPoint.X, polyline.StartPoint.Y) };
      Point begin = polyline.StartPoint;
      foreach (var segment in polyline.Segments)
      {
        if (segment is CircularArcSegment2D arc)
        {
          for (int i = 1; i < 8; i++)
          {
            Point p = arc.GetPointOnSegment(ref begin, i / 8.0);
            result.Add((p.X, p.Y));
          }
        }

        result.Add((segment.EndPoint.X, segment.EndPoint.Y));
        begin = segment.EndPoint;
      }

      return result;
    }
  }
}
