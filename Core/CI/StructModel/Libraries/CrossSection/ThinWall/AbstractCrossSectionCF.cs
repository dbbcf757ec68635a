using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Libraries.CrossSection.ThinWall
{
  /// <summary>
  /// A cold-formed section given by its centreline (Centerline), bent of one sheet of the Material
  /// Thickness thick, its bends of the inner Radius.
  /// </summary>
  public abstract class AbstractCrossSectionCF : CrossSection
  {
    public IMaterial Material { get; set; }

    public double Thickness { get; set; }

    public double Radius { get; set; }

    /// <summary>
    /// Where the centreline's origin stands in the section (moved by ShiftOrigin).
    /// </summary>
    public double OriginY { get; set; }

    public double OriginZ { get; set; }

    /// <summary>
    /// The centrelines of the sheet(s), as points (y, z): straight between them, the bends
    /// rounded by the bend radius.
    /// </summary>
    protected abstract IEnumerable<List<(double Y, double Z)>> GetCenterlines();

    /// <summary>
    /// Whether the centreline closes on itself (a tube).
    /// </summary>
    protected virtual bool Closed => false;

    /// <summary>
    /// The inner radius of the bends.
    /// </summary>
    protected virtual double BendRadius => Radius;

    protected override IEnumerable<ParametricRegion2D> Regions =>
      GetCenterlines().Select(c => new Strip(c, Thickness, BendRadius + Thickness / 2, Closed) { OffsetY = OriginY, OffsetZ = OriginZ }).ToList();

    public override void ShiftOrigin(double x, double y)
    {
      OriginY += x;
      OriginZ += y;
    }

    /// <summary>
    /// The points with lips of the length (along the z axis, towards the middle) added at both ends.
    /// </summary>
    protected static List<(double Y, double Z)> Lipped(List<(double Y, double Z)> points, double lip)
    {
      var result = new List<(double Y, double Z)>(points);
      if (lip > 0)
      {
        var first = points[0];
        var last = points[points.Count - 1];
        result.Insert(0, (first.Y, first.Z + Math.Sign(-first.Z) * lip));
        result.Add((last.Y, last.Z + Math.Sign(-last.Z) * lip));
      }

      return result;
    }

    /// <summary>
    /// The points, y and/or z negated.
    /// </summary>
    protected static List<(double Y, double Z)> Mirror(List<(double Y, double Z)> points, bool negateY, bool negateZ) =>
      points.Select(p => (negateY ? -p.Y : p.Y, negateZ ? -p.Z : p.Z)).ToList();

    /// <summary>
    /// The sheet along a centreline: a strip of the thickness over each straight part and each
    /// rounded bend.
    /// </summary>
    private sealed class Strip : CssSteelShapeThinWall
    {
      private readonly List<(double Y, double Z)> line;
      private readonly double t;
      private readonly bool closed;

      public Strip(List<(double Y, double Z)> centerline, double thickness, double bendRadius, bool closed)
      {
        t = thickness;
        this.closed = closed;
        line = centerline;
        int last = closed ? centerline.Count - 1 : centerline.Count - 2;
        for (int i = last; i >= (closed ? 0 : 1); i--)
        {
          line = Round(line, i, bendRadius, 4);
        }
      }

      /// <summary>
      /// An open sheet: the sum of b t^3 / 3 of its parts; a tube: Bredt's 4 Am^2 t / s.
      /// </summary>
      public override double TorsionConstant
      {
        get
        {
          double length = Segments().Sum(s => Length(s.a, s.b));
          if (!closed)
          {
            return length * Math.Pow(t, 3) / 3;
          }

          double am = 0;
          foreach (var (a, b) in Segments())
          {
            am += a.Y * b.Z - b.Y * a.Z;
          }

          am = Math.Abs(am) / 2;
          return length > 0 ? 4 * am * am * t / length : 0;
        }
      }

      protected override IEnumerable<Contour> GetLocalContours()
      {
        foreach (var (a, b) in Segments())
        {
          double l = Length(a, b);
          if (l <= 0)
          {
            continue;
          }

          double ny = -(b.Z - a.Z) / l * t / 2, nz = (b.Y - a.Y) / l * t / 2;
          yield return new Contour(new List<(double, double)> { (a.Y + ny, a.Z + nz), (b.Y + ny, b.Z + nz), (b.Y - ny, b.Z - nz), (a.Y - ny, a.Z - nz) });
        }
      }

      private IEnumerable<((double Y, double Z) a, (double Y, double Z) b)> Segments()
      {
        for (int i = 0; i + 1 < line.Count; i++)
        {
          yield return (line[i], line[i + 1]);
        }

        if (closed && line.Count > 2)
        {
          yield return (line[line.Count - 1], line[0]);
        }
      }

      private static double Length((double Y, double Z) a, (double Y, double Z) b) => Math.Sqrt((b.Y - a.Y) * (b.Y - a.Y) + (b.Z - a.Z) * (b.Z - a.Z));
    }

  }
}
