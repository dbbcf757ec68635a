using System;
using System.Windows;
using CI.Geometry2D;

namespace SyneLin.GeometricItems
{
  /// <summary>
  /// Converts between the model's 2D polylines (<see cref="IPolyLine2D"/>) and the section editors'
  /// <see cref="Polyline"/>: a circular arc through a point of it there, an arc by its radius and
  /// large-arc and sweep flags (sweep 1: counter-clockwise) here.
  /// </summary>
  public static class Geometry2DConvertor
  {
    /// <summary>
    /// The polyline, given in the plane (x, y) of the coordinate system, in the global plane (none:
    /// as it is).
    /// </summary>
    public static Polyline Convert(IPolyLine2D polyline, CI.Geometry3D.IMatrix44 lcs)
    {
      Point Map(Point p)
      {
        if (lcs == null)
        {
          return p;
        }

        var g = lcs.TransformToGCS(new CI.Geometry3D.Point3D(p.X, p.Y, 0));
        return new Point(g.X, g.Y);
      }

      var result = new Polyline();
      Point begin = Map(polyline.StartPoint);
      result.Segments.Add(Segment.StartPoint(begin.X, begin.Y));
      foreach (var segment in polyline.Segments)
      {
        Point end = Map(segment.EndPoint);
        if (segment is CircularArcSegment2D arc)
        {
          Point mid = Map(arc.Point);
          Circle(begin, mid, end, out Point centre, out double radius);
          double sweep = Sweep(begin, end, centre, mid);
          result.Segments.Add(Segment.ArcSegment(radius, Math.Abs(sweep) > Math.PI ? 1 : 0, sweep > 0 ? 1 : 0, end.X, end.Y));
        }
        else
        {
          result.Segments.Add(Segment.LineSegment(end.X, end.Y));
        }

        begin = end;
      }

      return result;
    }

    public static IPolyLine2D Convert(Polyline polyline)
    {
      var result = new PolyLine2D();
      if (polyline.Segments.Count == 0)
      {
        return result;
      }

      var first = polyline.Segments[0];
      Point begin = new Point(first.Parameters[0], first.Parameters[1]);
      result.StartPoint = begin;
      for (int i = 1; i < polyline.Segments.Count; i++)
      {
        var s = polyline.Segments[i];
        if (s.Type == SegmentType.ArcCenter2 || s.Type == SegmentType.GeneralArcCenter2)
        {
          Point end = new Point(s.Parameters[3], s.Parameters[4]);
          result.Segments.Add(new CircularArcSegment2D(end, ArcMiddle(begin, end, s.Parameters[0], s.Parameters[1] != 0, s.Parameters[2] != 0)));
          begin = end;
        }
        else
        {
          Point end = new Point(s.Parameters[0], s.Parameters[1]);
          result.Segments.Add(new LineSegment2D(end));
          begin = end;
        }
      }

      return result;
    }

    private static void Circle(Point a, Point b, Point c, out Point centre, out double radius)
    {
      double d = 2 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
      double a2 = a.X * a.X + a.Y * a.Y, b2 = b.X * b.X + b.Y * b.Y, c2 = c.X * c.X + c.Y * c.Y;
      centre = new Point((a2 * (b.Y - c.Y) + b2 * (c.Y - a.Y) + c2 * (a.Y - b.Y)) / d, (a2 * (c.X - b.X) + b2 * (a.X - c.X) + c2 * (b.X - a.X)) / d);
      radius = (a - centre).Length;
    }

    /// <summary>
    /// The signed angle from begin to end about the centre that passes the middle point
    /// (positive: counter-clockwise).
    /// </summary>
    private static double Sweep(Point begin, Point end, Point centre, Point mid)
    {
      double a0 = Math.Atan2(begin.Y - centre.Y, begin.X - centre.X);
      double ccw = Positive(Math.Atan2(end.Y - centre.Y, end.X - centre.X) - a0);
      return Positive(Math.Atan2(mid.Y - centre.Y, mid.X - centre.X) - a0) < ccw ? ccw : ccw - 2 * Math.PI;
    }

    private static double Positive(double angle)
    {
      while (angle < 0)
      {
        angle += 2 * Math.PI;
      }

      return angle;
    }

    /// <summary>
    /// The middle point of the arc of the radius from begin to end, the large or small one, in the
    /// sweep's direction.
    /// </summary>
    private static Point ArcMiddle(Point begin, Point end, double radius, bool large, bool counterClockwise)
    {
      Vector chord = end - begin;
      double half = chord.Length / 2;
      radius = Math.Max(radius, half);
      double h = Math.Sqrt(radius * radius - half * half);
      Vector normal = new Vector(-chord.Y, chord.X) / chord.Length;
      // The centre lies left of the chord for a small counter-clockwise arc (and a large clockwise one).
      Point centre = begin + chord / 2 + normal * (large != counterClockwise ? h : -h);
      double a0 = Math.Atan2(begin.Y - centre.Y, begin.X - centre.X);
      double sweep = Positive(Math.Atan2(end.Y - centre.Y, end.X - centre.X) - a0);
      if (!counterClockwise)
      {
        sweep -= 2 * Math.PI;
      }

      double am = a0 + sweep / 2;
      return new Point(centre.X + radius * Math.Cos(am), centre.Y + radius * Math.Sin(am));
    }
  }
}
