using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// An oval: a rectangle Width x Height with half circles on its shorter sides, of chords of
  /// ArcDiscrAngle (radians), centred at the origin.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class ShapeOval : ParametricRegion2D
  {
    public ShapeOval()
    {
    }

    /// <summary>A slot: its straight length between two half circles of the diameter, along y (along z when not horizontal).</summary>
    public ShapeOval(double length, double diameter, bool horizontal)
    {
      Width = horizontal ? length + diameter : diameter;
      Height = horizontal ? diameter : length + diameter;
    }

    public double Width { get; set; }

    public double Height { get; set; }

    public double ArcDiscrAngle { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      double r = Math.Min(Width, Height) / 2, dy = Width / 2 - r, dz = Height / 2 - r;
      int n = ArcDiscrAngle > 0 ? Math.Max(4, (int)Math.Ceiling(Math.PI / 2 / ArcDiscrAngle)) : 16;
      var p = new List<(double Y, double Z)>();
      foreach (var (cy, cz, a0) in new[] { (dy, dz, 0.0), (-dy, dz, Math.PI / 2), (-dy, -dz, Math.PI), (dy, -dz, 1.5 * Math.PI) })
      {
        for (int i = 0; i <= n; i++)
        {
          double a = a0 + Math.PI / 2 * i / n;
          p.Add((cy + r * Math.Cos(a), cz + r * Math.Sin(a)));
        }
      }

      yield return Polygon(p);
    }
  }
}
