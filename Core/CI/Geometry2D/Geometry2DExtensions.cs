using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry3D;

namespace CI.Geometry2D
{
  /// <summary>
  /// Operations on 2D polylines, polygons and regions, and their passing to and from the plane of
  /// a 3D system (x-y of the system; z dropped going down, 0 going up).
  /// </summary>
  public static class Geometry2DExtensions
  {
    /// <summary>The polyline's points as a polygon (arcs broken into points).</summary>
    public static IPolygon2D ToPolygon(this IPolyLine2D polyline) => new Polygon2D(PolyLine2D.GetPoints(polyline).Select(p => new Point(p.Y, p.Z)));

    /// <summary>The closed polyline through the polygon's points.</summary>
    public static IPolyLine2D ToPolyLine(this IPolygon2D polygon)
    {
      var points = polygon.ToList();
      var polyline = new PolyLine2D();
      if (points.Count == 0)
      {
        return polyline;
      }
      polyline.StartPoint = points[0];
      for (int i = 1; i < points.Count; i++)
      {
        polyline.Segments.Add(new LineSegment2D(points[i]));
      }
      if (points.Count > 2 && (points[0] - points[points.Count - 1]).Length > 1e-12)
      {
        polyline.Segments.Add(new LineSegment2D(points[0]));
      }
      return polyline;
    }

    public static IPolyLine2D ToPolyLine2D(this IPolygon2D polygon) => polygon.ToPolyLine();

    /// <summary>The polygon's points with their neighbours closer than 10^-decimals merged.</summary>
    public static IPolygon2D GetNearlySegments(this IPolyLine2D polyline, int decimals)
    {
      double tolerance = Math.Pow(10, -decimals);
      var result = new Polygon2D();
      foreach (var p in polyline.ToPolygon())
      {
        if (result.Count == 0 || (result[result.Count - 1] - p).Length > tolerance)
        {
          result.Add(p);
        }
      }
      return result;
    }

    /// <summary>The area the polygon encloses (shoelace formula).</summary>
    public static double GetArea(this IPolygon2D polygon) => Math.Abs(SignedArea(polygon.ToList()));

    public static double GetArea(this IPolyLine2D polyline) => polyline.ToPolygon().GetArea();

    public static bool IsClockwise(this IPolygon2D polygon) => SignedArea(polygon.ToList()) < 0;

    /// <summary>True when the closed chain of segments turns clockwise (each segment's end taken as a vertex).</summary>
    public static bool IsClockwise(this IList<ISegment2D> segments) => SignedArea(segments.Select(s => s.EndPoint).ToList()) < 0;

    /// <summary>Closes the polygon by repeating its first point at its end.</summary>
    public static void Close(this IPolygon2D polygon)
    {
      if (polygon.Count > 0)
      {
        polygon.Add(polygon[0]);
      }
    }

    public static bool IsEqualWithTolerance1(this Point point, Point other, double tolerance) => Math.Abs(point.X - other.X) <= tolerance && Math.Abs(point.Y - other.Y) <= tolerance;

    public static Point GetAsIdeaPoint(this Point point) => point;

    public static IdaComPoint2D ToIdaComPoint2D(this Point point) => new IdaComPoint2D(point.X, point.Y);

    public static IList<ISegment2D> GetSegments(this IPolyLine2D polyline) => polyline.Segments;

    /// <summary>
    /// True when the point lies on the polyline within the tolerance; index is then the index of
    /// the segment it lies on.
    /// </summary>
    public static bool Intersection(this IPolyLine2D polyline, Point point, ref int index, double tolerance)
    {
      Point begin = polyline.StartPoint;
      for (int i = 0; i < polyline.Segments.Count; i++)
      {
        Point end = polyline.Segments[i].EndPoint;
        if (DistanceToSegment(point, begin, end) <= tolerance)
        {
          index = i;
          return true;
        }
        begin = end;
      }
      return false;
    }

    /// <summary>Drops the polyline's segments shorter than the tolerance.</summary>
    public static void MergeCloseVertices(this IPolyLine2D polyline, double tolerance)
    {
      Point begin = polyline.StartPoint;
      for (int i = 0; i < polyline.Segments.Count;)
      {
        if ((polyline.Segments[i].EndPoint - begin).Length < tolerance && polyline.Segments.Count > 1)
        {
          polyline.Segments.RemoveAt(i);
          continue;
        }
        begin = polyline.Segments[i].EndPoint;
        i++;
      }
    }

    /// <summary>The polylines joined end to end where their ends meet within the tolerance.</summary>
    public static IEnumerable<IPolyLine2D> GetJoinedPolyLines(this IEnumerable<IPolyLine2D> polylines, double tolerance)
    {
      var rest = polylines.Select(p => p.ToPolygon().ToList()).Where(p => p.Count > 1).ToList();
      var result = new List<IPolyLine2D>();
      while (rest.Count > 0)
      {
        var chain = rest[0];
        rest.RemoveAt(0);
        bool joined = true;
        while (joined)
        {
          joined = false;
          for (int i = 0; i < rest.Count; i++)
          {
            var other = rest[i];
            if ((chain[chain.Count - 1] - other[0]).Length <= tolerance)
            {
              chain.AddRange(other.Skip(1));
            }
            else if ((chain[chain.Count - 1] - other[other.Count - 1]).Length <= tolerance)
            {
              chain.AddRange(Enumerable.Reverse(other).Skip(1));
            }
            else if ((chain[0] - other[other.Count - 1]).Length <= tolerance)
            {
              chain.InsertRange(0, other.Take(other.Count - 1));
            }
            else if ((chain[0] - other[0]).Length <= tolerance)
            {
              chain.InsertRange(0, Enumerable.Reverse(other).Take(other.Count - 1));
            }
            else
            {
              continue;
            }
            rest.RemoveAt(i);
            joined = true;
            break;
          }
        }
        var polyline = new PolyLine2D { StartPoint = chain[0] };
        foreach (var p in chain.Skip(1))
        {
          polyline.Segments.Add(new LineSegment2D(p));
        }
        result.Add(polyline);
      }
      return result;
    }

    /// <summary>The region grown by the distance (shrunk when negative), with mitred corners.</summary>
    public static IRegion2D Buffer(this IRegion2D region, double distance)
    {
      var outline = region is IPolygon2D polygon ? polygon.ToPolyLine() : region.Outline;
      var grown = new ClipperController().Offset(outline, distance, ClipperLib.JoinType.jtMiter, ClipperLib.EndType.etClosedPolygon, 0, true, 5.0).FirstOrDefault();
      var result = new Region2D { Outline = grown ?? outline };
      if (region is Region2D r)
      {
        foreach (var opening in r.Openings)
        {
          result.Openings.Add(opening);
        }
      }
      return result;
    }

    /// <summary>The region in the x-y plane of 3D space (z = 0).</summary>
    public static IRegion3D Convert3D(this IRegion2D region)
    {
      var result = new Region3D(ToPolyLine3D(region is IPolygon2D polygon ? polygon.ToPolyLine() : region.Outline, null));
      if (region is Region2D r)
      {
        foreach (var opening in r.Openings)
        {
          result.Openings.Add(ToPolyLine3D(opening, null));
        }
      }
      return result;
    }

    public static IRegion3D Convert(this IRegion2D region) => region.Convert3D();

    public static IRegion3D RegionFrom2DPoints(this IRegion2D region) => region.Convert3D();

    /// <summary>The 2D polyline placed in the x-y plane of the system (of global space when none).</summary>
    public static IPolyLine3D ToPolyLine3D(this IPolyLine2D polyline, IMatrix44 lcs)
    {
      var result = new PolyLine3D();
      if (polyline == null)
      {
        return result;
      }
      Point begin = polyline.StartPoint;
      foreach (var segment in polyline.Segments)
      {
        IPoint3D a = Up(begin, lcs), b = Up(segment.EndPoint, lcs);
        if (segment is CircularArcSegment2D arc)
        {
          result.Add(new ArcSegment3D(a, Up(arc.Point, lcs), b));
        }
        else
        {
          result.Add(new LineSegment3D(a, b));
        }
        begin = segment.EndPoint;
      }
      return result;
    }

    public static IPolyLine3D ConvertToPolyLine3D(this IPolyLine2D polyline, IMatrix44 lcs) => polyline.ToPolyLine3D(lcs);

    public static IPolyLine3D ConvertTo3D(this IPolyLine2D polyline, IMatrix44 lcs) => polyline.ToPolyLine3D(lcs);

    /// <summary>The 3D polyline taken into the x-y plane of the system (its z dropped).</summary>
    public static IPolyLine2D ConvertToPolyLine2D(this IPolyLine3D polyline, IMatrix44 lcs)
    {
      var result = new PolyLine2D();
      if (polyline == null || polyline.Segments.Count == 0)
      {
        return result;
      }
      result.StartPoint = Down(polyline.Segments[0].StartPoint, lcs);
      foreach (var segment in polyline.Segments)
      {
        result.Segments.Add(segment is IArcSegment3D arc
          ? new CircularArcSegment2D(Down(arc.EndPoint, lcs), Down(arc.Point, lcs))
          : new LineSegment2D(Down(segment.EndPoint, lcs)));
      }
      return result;
    }

    public static IPolyLine2D ToPolyLine2D(this IPolyLine3D polyline, IMatrix44 lcs) => polyline.ConvertToPolyLine2D(lcs);

    public static IPolyLine2D CreatePolyLine(this IPolyLine3D polyline, IMatrix44 lcs) => polyline.ConvertToPolyLine2D(lcs);

    /// <summary>The 3D polyline taken into the x-y plane of the system as a polygon (arcs broken into segments).</summary>
    public static IPolygon2D ConvertToPolygon2D(this IPolyLine3D polyline, IMatrix44 lcs, int segmentsPerArc) => polyline.ConvertToPolyLine2D(lcs).ToPolygon();

    /// <summary>The region taken into the x-y plane of the system.</summary>
    public static IRegion2D ConvertToRegion2D(this IRegion3D region, IMatrix44 lcs)
    {
      var result = new Region2D { Outline = region.Outline.ConvertToPolyLine2D(lcs) };
      foreach (var opening in region.Openings)
      {
        result.Openings.Add(opening.ConvertToPolyLine2D(lcs));
      }
      return result;
    }

    public static IRegion2D RegionInPlane(this IRegion3D region, IMatrix44 lcs) => region.ConvertToRegion2D(lcs);

    internal static Point Down(IPoint3D point, IMatrix44 lcs)
    {
      IPoint3D p = lcs == null ? point : lcs.TransformToLCS(point);
      return new Point(p.X, p.Y);
    }

    internal static IPoint3D Up(Point point, IMatrix44 lcs)
    {
      IPoint3D p = new CI.Geometry3D.Point3D(point.X, point.Y, 0);
      return lcs == null ? p : lcs.TransformToGCS(p);
    }

    private static double SignedArea(IList<Point> points)
    {
      double area = 0;
      for (int i = 0; i < points.Count; i++)
      {
        Point a = points[i], b = points[(i + 1) % points.Count];
        area += a.X * b.Y - b.X * a.Y;
      }
      return area / 2.0;
    }

    private static double DistanceToSegment(Point p, Point a, Point b)
    {
      Vector ab = b - a;
      double len2 = ab.LengthSquared;
      double t = len2 > 0 ? Math.Max(0, Math.Min(1, Vector.Multiply(p - a, ab) / len2)) : 0;
      return (p - (a + t * ab)).Length;
    }

    /// <summary>The region taken into the x-y plane of the system: its outline and openings.</summary>
    public static IRegion2D ConvertTo2D(this IRegion3D region, IMatrix44 lcs) => region.ConvertToRegion2D(lcs);
  }
}
