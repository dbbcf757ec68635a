using System;
using System.Collections.Generic;
using System.Linq;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
  /// <summary>
  /// A planar polygon: its vertices in order (closed implicitly, last back to first).
  /// </summary>
  public class Polygon3D : List<WM.Point3D>
  {
    private const double Tolerance = 1e-9;

    public Polygon3D()
    {
    }

    public Polygon3D(int capacity)
      : base(capacity)
    {
    }

    public Polygon3D(IEnumerable<WM.Point3D> points)
      : base(points)
    {
    }

    /// <summary>The polygon of the outline's vertices.</summary>
    public Polygon3D(IPolyLine3D outline)
      : base(GeomOperation.GetPoints(outline).Select(GeomOperation.ToMediaPoint))
    {
    }

    /// <summary>The polygon's vertices, a repeated closing vertex left out.</summary>
    private List<WM.Point3D> Vertices
    {
      get
      {
        var v = new List<WM.Point3D>(this);
        while (v.Count > 1 && (v[0] - v[v.Count - 1]).Length < Tolerance)
        {
          v.RemoveAt(v.Count - 1);
        }
        return v;
      }
    }

    /// <summary>The unit normal of the polygon's plane (zero when it has no area).</summary>
    public WM.Vector3D GetNormal()
    {
      var v = Vertices;
      double nx = 0, ny = 0, nz = 0;
      for (int i = 0; i < v.Count; i++)
      {
        WM.Point3D a = v[i], b = v[(i + 1) % v.Count];
        nx += (a.Y - b.Y) * (a.Z + b.Z);
        ny += (a.Z - b.Z) * (a.X + b.X);
        nz += (a.X - b.X) * (a.Y + b.Y);
      }
      var n = new WM.Vector3D(nx, ny, nz);
      if (n.Length > 1e-20)
      {
        n.Normalize();
      }
      return n;
    }

    /// <summary>The pieces of the plane's trace that lie inside the polygon.</summary>
    public List<Line3D> IntersectionWithPlane(Plane3D plane)
    {
      WM.Vector3D direction = WM.Vector3D.CrossProduct(GetNormal(), plane.Normal);
      if (direction.Length < 1e-12)
      {
        return new List<Line3D>();
      }
      direction.Normalize();
      return Chords(plane, direction).Select(c => new Line3D(c.Item1, c.Item2)).ToList();
    }

    public List<Line3D> GetIntersectionLines(Plane3D plane) => IntersectionWithPlane(plane);

    /// <summary>
    /// The pieces of the line where the two polygons' planes meet that lie inside both polygons:
    /// where two non-parallel plates cross. Parallel polygons give none.
    /// </summary>
    public List<Line3D> IntersectWithPolygon(Polygon3D other)
    {
      var result = new List<Line3D>();
      WM.Vector3D n1 = GetNormal(), n2 = other.GetNormal();
      WM.Vector3D direction = WM.Vector3D.CrossProduct(n1, n2);
      if (direction.Length < Tolerance || Vertices.Count < 3 || other.Vertices.Count < 3)
      {
        return result;
      }
      direction.Normalize();
      var mine = Chords(new Plane3D(other[0], n2), direction);
      var others = other.Chords(new Plane3D(this[0], n1), direction);
      WM.Point3D origin = mine.Count > 0 ? mine[0].Item1 : others.Count > 0 ? others[0].Item1 : this[0];
      foreach (var a in mine)
      {
        double a1 = WM.Vector3D.DotProduct(a.Item1 - origin, direction), a2 = WM.Vector3D.DotProduct(a.Item2 - origin, direction);
        foreach (var b in others)
        {
          double b1 = WM.Vector3D.DotProduct(b.Item1 - origin, direction), b2 = WM.Vector3D.DotProduct(b.Item2 - origin, direction);
          double s = Math.Max(Math.Min(a1, a2), Math.Min(b1, b2)), e = Math.Min(Math.Max(a1, a2), Math.Max(b1, b2));
          if (e - s > 1e-12)
          {
            WM.Point3D p1 = a1 <= a2 ? a.Item1 : a.Item2;
            double p1t = Math.Min(a1, a2);
            result.Add(new Line3D(p1 + (s - p1t) * direction, p1 + (e - p1t) * direction));
          }
        }
      }
      return result;
    }

    public List<Line3D> IntersectionWithPolygon(Polygon3D other) => IntersectWithPolygon(other);

    public List<Line3D> Intersect(Polygon3D other) => IntersectWithPolygon(other);

    /// <summary>
    /// The chords of the polygon in the plane: the plane's trace entering and leaving the polygon,
    /// paired in order along the direction (an edge lying in the plane is a chord of its own).
    /// </summary>
    private List<Tuple<WM.Point3D, WM.Point3D>> Chords(Plane3D plane, WM.Vector3D direction)
    {
      var v = Vertices;
      var chords = new List<Tuple<WM.Point3D, WM.Point3D>>();
      int n = v.Count;
      if (n < 3)
      {
        return chords;
      }
      var d = v.Select(p => { var q = p; return plane.GetDistanceToPoint(ref q); }).ToArray();
      int Sign(int i) => d[i] > Tolerance ? 1 : d[i] < -Tolerance ? -1 : 0;
      var crossings = new List<WM.Point3D>();
      for (int i = 0; i < n; i++)
      {
        int j = (i + 1) % n;
        int si = Sign(i), sj = Sign(j);
        if (si * sj < 0)
        {
          double t = d[i] / (d[i] - d[j]);
          crossings.Add(v[i] + t * (v[j] - v[i]));
        }
        else if (si == 0 && sj == 0)
        {
          chords.Add(Tuple.Create(v[i], v[j]));
        }
        else if (si == 0)
        {
          // A vertex on the plane counts when the polygon passes through it from one side to the other.
          int before = (i - 1 + n) % n;
          while (Sign(before) == 0 && before != i)
          {
            before = (before - 1 + n) % n;
          }
          if (Sign(before) * sj < 0)
          {
            crossings.Add(v[i]);
          }
        }
      }
      var ordered = crossings.OrderBy(p => WM.Vector3D.DotProduct(p - v[0], direction)).ToList();
      for (int k = 0; k + 1 < ordered.Count; k += 2)
      {
        if ((ordered[k + 1] - ordered[k]).Length > 1e-12)
        {
          chords.Add(Tuple.Create(ordered[k], ordered[k + 1]));
        }
      }
      return chords;
    }
  }
}
