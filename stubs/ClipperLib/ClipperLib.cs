// Stand-in for the ClipperLib polygon clipping library (its classic API), which no registry serves:
// the kinds of clip, join, end and polygon the callers name, and the clipper and offsetter that do the
// work by handing on to the served Clipper2 library. Only the members the program calls.
using System.Collections.Generic;
using Clipper2Lib;

namespace ClipperLib
{
  public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor }

  public enum PolyType { ptSubject, ptClip }

  public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative }

  public enum JoinType { jtSquare, jtRound, jtMiter }

  public enum EndType { etClosedPolygon, etClosedLine, etOpenButt, etOpenSquare, etOpenRound }

  /// <summary>A point of integer coordinates (the scaled coordinates the clipper works in).</summary>
  public struct IntPoint
  {
    public long X;
    public long Y;

    public IntPoint(long x, long y)
    {
      X = x;
      Y = y;
    }
  }

  /// <summary>Boolean operations on closed polygons of integer points.</summary>
  public class Clipper
  {
    private readonly Paths64 subjects = new Paths64();
    private readonly Paths64 clips = new Paths64();
    private readonly Paths64 openSubjects = new Paths64();

    public void Clear()
    {
      subjects.Clear();
      clips.Clear();
      openSubjects.Clear();
    }

    public bool AddPath(List<IntPoint> path, PolyType polyType, bool closed)
    {
      (polyType == PolyType.ptClip ? clips : closed ? subjects : openSubjects).Add(ToPath(path));
      return true;
    }

    public bool AddPaths(List<List<IntPoint>> paths, PolyType polyType, bool closed)
    {
      foreach (var path in paths)
      {
        AddPath(path, polyType, closed);
      }
      return true;
    }

    /// <summary>The closed results, then the parts of the open subjects (lines) that the operation keeps.</summary>
    public bool Execute(ClipType clipType, List<List<IntPoint>> solution, PolyFillType subjectFillType = PolyFillType.pftEvenOdd, PolyFillType clipFillType = PolyFillType.pftEvenOdd)
    {
      var clipper = new Clipper64();
      clipper.AddSubject(subjects);
      clipper.AddOpenSubject(openSubjects);
      clipper.AddClip(clips);
      var result = new Paths64();
      var openResult = new Paths64();
      bool done = clipper.Execute(ToClipType(clipType), subjectFillType == PolyFillType.pftNonZero ? FillRule.NonZero : FillRule.EvenOdd, result, openResult);
      solution.Clear();
      foreach (var path in result)
      {
        solution.Add(FromPath(path));
      }
      foreach (var path in openResult)
      {
        solution.Add(FromPath(path));
      }
      return done;
    }

    public static double Area(List<IntPoint> polygon) => Clipper2Lib.Clipper.Area(ToPath(polygon));

    public static bool Orientation(List<IntPoint> polygon) => Clipper2Lib.Clipper.IsPositive(ToPath(polygon));

    internal static Path64 ToPath(List<IntPoint> path)
    {
      var result = new Path64(path.Count);
      foreach (var p in path)
      {
        result.Add(new Point64(p.X, p.Y));
      }
      return result;
    }

    internal static List<IntPoint> FromPath(Path64 path)
    {
      var result = new List<IntPoint>(path.Count);
      foreach (var p in path)
      {
        result.Add(new IntPoint(p.X, p.Y));
      }
      return result;
    }

    private static Clipper2Lib.ClipType ToClipType(ClipType clipType)
    {
      switch (clipType)
      {
        case ClipType.ctUnion: return Clipper2Lib.ClipType.Union;
        case ClipType.ctDifference: return Clipper2Lib.ClipType.Difference;
        case ClipType.ctXor: return Clipper2Lib.ClipType.Xor;
        default: return Clipper2Lib.ClipType.Intersection;
      }
    }
  }

  /// <summary>Offsets (grows or shrinks) polygons and lines by a distance in integer units.</summary>
  public class ClipperOffset
  {
    private readonly Clipper2Lib.ClipperOffset offset;

    public ClipperOffset(double miterLimit = 2.0, double arcTolerance = 0.25)
    {
      offset = new Clipper2Lib.ClipperOffset(miterLimit, arcTolerance);
    }

    public void Clear() => offset.Clear();

    public void AddPath(List<IntPoint> path, JoinType joinType, EndType endType)
    {
      offset.AddPath(Clipper.ToPath(path), ToJoin(joinType), ToEnd(endType));
    }

    public void Execute(ref List<List<IntPoint>> solution, double delta)
    {
      var result = new Paths64();
      offset.Execute(delta, result);
      solution = new List<List<IntPoint>>();
      foreach (var path in result)
      {
        solution.Add(Clipper.FromPath(path));
      }
    }

    private static Clipper2Lib.JoinType ToJoin(JoinType joinType)
    {
      switch (joinType)
      {
        case JoinType.jtRound: return Clipper2Lib.JoinType.Round;
        case JoinType.jtSquare: return Clipper2Lib.JoinType.Square;
        default: return Clipper2Lib.JoinType.Miter;
      }
    }

    private static Clipper2Lib.EndType ToEnd(EndType endType)
    {
      switch (endType)
      {
        case EndType.etClosedLine: return Clipper2Lib.EndType.Joined;
        case EndType.etOpenButt: return Clipper2Lib.EndType.Butt;
        case EndType.etOpenSquare: return Clipper2Lib.EndType.Square;
        case EndType.etOpenRound: return Clipper2Lib.EndType.Round;
        default: return Clipper2Lib.EndType.Polygon;
      }
    }
  }
}
