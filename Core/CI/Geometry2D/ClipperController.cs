using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ClipperLib;

namespace CI.Geometry2D
{
  /// <summary>
  /// Boolean operations and offsets on 2D shapes through the clipper: the shapes' points are
  /// scaled to integers (by Scale) for it and back. Execute gives the subjects' parts inside the
  /// clips (outside them when AddClipType is false); a subject of two points is a line, of which
  /// the parts come back as two-point polygons.
  /// </summary>
  public class ClipperController
  {
    private readonly List<List<IntPoint>> subjects = new List<List<IntPoint>>();
    private readonly List<List<IntPoint>> openSubjects = new List<List<IntPoint>>();
    private readonly List<List<IntPoint>> clips = new List<List<IntPoint>>();

    public ClipperController()
      : this(5.0, 1e8, false)
    {
    }

    public ClipperController(double decimals, double scale, bool log)
    {
      Decimals = decimals;
      Scale = scale;
      Log = log;
    }

    public double Decimals { get; }

    public double Scale { get; }

    public bool Log { get; set; }

    /// <summary>True: the subjects' parts inside the clips; false: the parts outside them.</summary>
    public bool AddClipType { get; set; } = true;

    private bool union;

    public void Clear()
    {
      subjects.Clear();
      openSubjects.Clear();
      clips.Clear();
    }

    public void AddPath(IPolyLine2D polyline, PolyType polyType) => AddContour(polyline.ToPolygon().ToList(), polyType);

    public void AddPath(IPolygon2D polygon, PolyType polyType) => AddContour(polygon.ToList(), polyType);

    public void AddPath(IRegion2D region, PolyType polyType) => AddRegion(region, polyType);

    public void Add(IRegion2D region, PolyType polyType) => AddRegion(region, polyType);

    public void Add(IPolyLine2D polyline, PolyType polyType) => AddPath(polyline, polyType);

    public void Add(IEnumerable<IRegion2D> regions, PolyType polyType)
    {
      foreach (var region in regions)
      {
        AddRegion(region, polyType);
      }
    }

    public void Add(IEnumerable<IPolyLine2D> polylines, PolyType polyType)
    {
      foreach (var polyline in polylines)
      {
        AddPath(polyline, polyType);
      }
    }

    /// <summary>Adds the region's outline and openings.</summary>
    public void AddRegion(IRegion2D region, PolyType polyType)
    {
      foreach (var contour in Contours(region))
      {
        AddContour(contour, polyType);
      }
    }

    /// <summary>The intersection of the subjects with the clips, as regions.</summary>
    public IEnumerable<IRegion2D> Intersection()
    {
      AddClipType = true;
      return CreateRegions().ToList();
    }

    /// <summary>The union of the subjects and clips, as regions: where they overlap, counted once.</summary>
    public IEnumerable<IRegion2D> Union()
    {
      union = true;
      try
      {
        return CreateRegions().ToList();
      }
      finally
      {
        union = false;
      }
    }

    /// <summary>The subjects less the clips, as regions.</summary>
    public IEnumerable<IRegion2D> Difference()
    {
      AddClipType = false;
      return CreateRegions().ToList();
    }

    /// <summary>The intersection of the subjects with the clips, as polygons.</summary>
    public IEnumerable<IPolygon2D> IntersectionPolygons()
    {
      AddClipType = true;
      return Execute().ToList();
    }

    /// <summary>The results of the operation as polygons (outlines and openings alike).</summary>
    public IEnumerable<IPolygon2D> Execute()
    {
      return Run().Select(p => (IPolygon2D)new Polygon2D(p.Select(FromInt)));
    }

    /// <summary>The results of the operation as regions: each outline with the openings inside it.</summary>
    public IEnumerable<IRegion2D> CreateRegions()
    {
      var paths = Run().Where(p => p.Count > 2).ToList();
      var outer = paths.Where(p => ClipperLib.Clipper.Orientation(p)).ToList();
      var holes = paths.Where(p => !ClipperLib.Clipper.Orientation(p)).ToList();
      foreach (var o in outer)
      {
        var region = new Region2D { Outline = ToPolyLine(o) };
        foreach (var h in holes.Where(h => Contains(o, h[0])))
        {
          region.Openings.Add(ToPolyLine(h));
        }
        yield return region;
      }
    }

    /// <summary>The polyline offset by delta (outward for a counter-clockwise polygon when positive).</summary>
    public IEnumerable<IPolyLine2D> Offset(IPolyLine2D polyline, double delta, JoinType joinType, EndType endType, double limit, bool closed, double miterLimit)
    {
      return Offset(polyline.ToPolygon().ToList(), delta, joinType, endType, miterLimit);
    }

    public IEnumerable<IPolyLine2D> Offset(IPolygon2D polygon, double delta, JoinType joinType, EndType endType, double limit, double miterLimit)
    {
      return Offset(polygon.ToList(), delta, joinType, endType, miterLimit);
    }

    public IEnumerable<IPolyLine2D> Offset(IPolygon2D polygon, double delta, JoinType joinType, EndType endType, double limit, bool closed, double miterLimit)
    {
      return Offset(polygon.ToList(), delta, joinType, endType, miterLimit);
    }

    private IEnumerable<IPolyLine2D> Offset(List<Point> points, double delta, JoinType joinType, EndType endType, double miterLimit)
    {
      var offset = new ClipperOffset(miterLimit > 0 ? miterLimit : 2.0);
      offset.AddPath(ToInt(Open(points)), joinType, endType);
      var solution = new List<List<IntPoint>>();
      offset.Execute(ref solution, delta * Scale);
      return solution.Select(ToPolyLine).ToList();
    }

    private List<List<IntPoint>> Run()
    {
      var clipper = new ClipperLib.Clipper();
      clipper.AddPaths(subjects, PolyType.ptSubject, true);
      foreach (var open in openSubjects)
      {
        clipper.AddPath(open, PolyType.ptSubject, false);
      }
      clipper.AddPaths(clips, PolyType.ptClip, true);
      var solution = new List<List<IntPoint>>();
      if (union)
      {
        clipper.Execute(ClipType.ctUnion, solution, PolyFillType.pftNonZero, PolyFillType.pftNonZero);
        return solution;
      }
      clipper.Execute(AddClipType ? ClipType.ctIntersection : ClipType.ctDifference, solution, PolyFillType.pftEvenOdd, PolyFillType.pftEvenOdd);
      return solution;
    }

    private void AddContour(List<Point> points, PolyType polyType)
    {
      var path = ToInt(Open(points));
      if (polyType == PolyType.ptSubject && path.Count == 2)
      {
        openSubjects.Add(path);
      }
      else if (path.Count > 2)
      {
        (polyType == PolyType.ptSubject ? subjects : clips).Add(path);
      }
    }

    private static IEnumerable<List<Point>> Contours(IRegion2D region)
    {
      switch (region)
      {
        case IPolygon2D polygon:
          yield return polygon.ToList();
          break;
        case Region2D r:
          yield return r.Outline.ToPolygon().ToList();
          foreach (var opening in r.Openings)
          {
            yield return opening.ToPolygon().ToList();
          }
          break;
        case ParametricRegion2D parametric:
          foreach (var contour in parametric.Contours)
          {
            yield return contour.Points.Select(p => new Point(p.Y, p.Z)).ToList();
          }
          break;
        default:
          if (region?.Outline != null)
          {
            yield return region.Outline.ToPolygon().ToList();
          }
          break;
      }
    }

    /// <summary>The points without a repeated closing point.</summary>
    private static List<Point> Open(List<Point> points)
    {
      var result = new List<Point>(points);
      while (result.Count > 2 && (result[0] - result[result.Count - 1]).Length < 1e-12)
      {
        result.RemoveAt(result.Count - 1);
      }
      return result;
    }

    private List<IntPoint> ToInt(List<Point> points) => points.Select(p => new IntPoint((long)Math.Round(p.X * Scale), (long)Math.Round(p.Y * Scale))).ToList();

    private Point FromInt(IntPoint p) => new Point(p.X / Scale, p.Y / Scale);

    private IPolyLine2D ToPolyLine(List<IntPoint> path)
    {
      var polyline = new PolyLine2D { StartPoint = FromInt(path[0]) };
      for (int i = 1; i < path.Count; i++)
      {
        polyline.Segments.Add(new LineSegment2D(FromInt(path[i])));
      }
      if (path.Count > 2)
      {
        polyline.Segments.Add(new LineSegment2D(FromInt(path[0])));
      }
      return polyline;
    }

    private static bool Contains(List<IntPoint> polygon, IntPoint p)
    {
      bool inside = false;
      for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
      {
        if ((polygon[i].Y > p.Y) != (polygon[j].Y > p.Y)
          && p.X < (double)(polygon[j].X - polygon[i].X) * (p.Y - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) + polygon[i].X)
        {
          inside = !inside;
        }
      }
      return inside;
    }
  }
}
