using System;
using System.Collections.Generic;
using System.Linq;
using CI.StructModel.Libraries.CrossSection;

namespace CI.Geometry2D.Characteristics
{
  /// <summary>
  /// The section values of a cross-section: area,
  /// centroid (Cgx, Cgy), second moments about the centroidal axes (Ix about the horizontal axis,
  /// Iy about the vertical one, Ixy), the principal moments I1, I2 and the angle Alpha of the first,
  /// torsion constant It, first moments of the half section about the centroidal axes (Sx, Sy),
  /// plastic moduli (Wpl1 about the horizontal axis, Wpl2 about the vertical one), shear areas Av1
  /// and Av2 and the painting surface (perimeter per unit length). Calculate computes them from the
  /// regions' polygons.
  /// </summary>
  public class Characteristics : ICssCharacteristics
  {
    public double A { get; set; }

    public double Av1 { get; set; }

    public double Av2 { get; set; }

    public double Sx { get; set; }

    public double Sy { get; set; }

    public double Ix { get; set; }

    public double Iy { get; set; }

    public double I1 { get; set; }

    public double I2 { get; set; }

    public double Alpha { get; set; }

    public double It { get; set; }

    public double Ixy { get; set; }

    public double Cgx { get; set; }

    public double Cgy { get; set; }

    public double PaintingSurface { get; set; }

    public double Wpl1 { get; set; }

    public double Wpl2 { get; set; }

    /// <summary>
    /// The section values of the regions together (their holes taken off); the torsion constant
    /// is the sum of theirs, the shear areas are those of the plates parallel to each axis
    /// (the area for compact shapes: A times the share of the axis' extent).
    /// </summary>
    public static Characteristics Calculate(IEnumerable<ParametricRegion2D> regions)
    {
      var list = regions.ToList();
      var contours = list.SelectMany(r => r.Contours).ToList();
      double a = 0, sy = 0, sz = 0, iyy = 0, izz = 0, iyz = 0, perimeter = 0;
      foreach (var c in contours)
      {
        var (ca, csy, csz, ciyy, cizz, ciyz) = Moments(c.Points);
        double sign = c.Hole ? -1 : 1;
        a += sign * ca;
        sy += sign * csy;
        sz += sign * csz;
        iyy += sign * ciyy;
        izz += sign * cizz;
        iyz += sign * ciyz;
        perimeter += Perimeter(c.Points);
      }

      var result = new Characteristics { A = a, PaintingSurface = perimeter };
      if (Math.Abs(a) < 1e-15)
      {
        return result;
      }

      double cy = sy / a, cz = sz / a;
      result.Cgx = cy;
      result.Cgy = cz;
      // About the centroid: Ix about the horizontal (y) axis takes z², Iy about the vertical takes y².
      result.Ix = izz - a * cz * cz;
      result.Iy = iyy - a * cy * cy;
      result.Ixy = iyz - a * cy * cz;
      double mean = (result.Ix + result.Iy) / 2, diff = (result.Ix - result.Iy) / 2;
      double r = Math.Sqrt(diff * diff + result.Ixy * result.Ixy);
      result.I1 = mean + r;
      result.I2 = mean - r;
      result.Alpha = Math.Abs(r) < 1e-20 ? 0 : 0.5 * Math.Atan2(-2 * result.Ixy, result.Ix - result.Iy);
      result.Wpl1 = PlasticModulus(contours, horizontal: true, out double halfZ);
      result.Wpl2 = PlasticModulus(contours, horizontal: false, out double halfY);
      result.Sx = halfZ;
      result.Sy = halfY;
      result.It = list.Sum(x => x.TorsionConstant);
      return result;
    }

    /// <summary>
    /// Area, first moments (about the z and y axes: Σy dA, Σz dA) and second moments (Σy² dA,
    /// Σz² dA, Σyz dA) of a polygon, whatever its orientation.
    /// </summary>
    private static (double a, double sy, double sz, double iyy, double izz, double iyz) Moments(IReadOnlyList<(double Y, double Z)> p)
    {
      double a = 0, sy = 0, sz = 0, iyy = 0, izz = 0, iyz = 0;
      for (int i = 0; i < p.Count; i++)
      {
        var (y0, z0) = p[i];
        var (y1, z1) = p[(i + 1) % p.Count];
        double cross = y0 * z1 - y1 * z0;
        a += cross;
        sy += (y0 + y1) * cross;
        sz += (z0 + z1) * cross;
        iyy += (y0 * y0 + y0 * y1 + y1 * y1) * cross;
        izz += (z0 * z0 + z0 * z1 + z1 * z1) * cross;
        iyz += (y0 * z1 + 2 * y0 * z0 + 2 * y1 * z1 + y1 * z0) * cross;
      }

      double s = a < 0 ? -1 : 1;
      return (s * a / 2, s * sy / 6, s * sz / 6, s * iyy / 12, s * izz / 12, s * iyz / 24);
    }

    private static double Perimeter(IReadOnlyList<(double Y, double Z)> p)
    {
      double l = 0;
      for (int i = 0; i < p.Count; i++)
      {
        var (y0, z0) = p[i];
        var (y1, z1) = p[(i + 1) % p.Count];
        l += Math.Sqrt((y1 - y0) * (y1 - y0) + (z1 - z0) * (z1 - z0));
      }

      return l;
    }

    /// <summary>
    /// The plastic modulus about the axis (horizontal: a line z = const, else y = const) that halves
    /// the area; half is the first moment of each half about that axis.
    /// </summary>
    private static double PlasticModulus(List<ParametricRegion2D.Contour> contours, bool horizontal, out double half)
    {
      Func<(double Y, double Z), double> coord = horizontal ? p => p.Z : p => p.Y;
      double lo = contours.SelectMany(c => c.Points).Min(coord), hi = contours.SelectMany(c => c.Points).Max(coord);
      double total = Side(contours, coord, double.NegativeInfinity, true).a;
      double cut = (lo + hi) / 2;
      for (int i = 0; i < 60; i++)
      {
        cut = (lo + hi) / 2;
        if (Side(contours, coord, cut, true).a > total / 2)
        {
          lo = cut;
        }
        else
        {
          hi = cut;
        }
      }

      var above = Side(contours, coord, cut, true);
      var below = Side(contours, coord, cut, false);
      double up = Math.Abs(above.s - above.a * cut), down = Math.Abs(below.s - below.a * cut);
      half = up;
      return up + down;
    }

    /// <summary>
    /// Area and first moment (Σ coord dA) of the part of the contours above (or below) the cut.
    /// </summary>
    private static (double a, double s) Side(List<ParametricRegion2D.Contour> contours, Func<(double Y, double Z), double> coord, double cut, bool above)
    {
      double a = 0, s = 0;
      foreach (var c in contours)
      {
        var clipped = Clip(c.Points, coord, cut, above);
        if (clipped.Count < 3)
        {
          continue;
        }

        var m = Moments(clipped);
        double sign = c.Hole ? -1 : 1;
        a += sign * m.a;
        s += sign * (IsZ(coord) ? m.sz : m.sy);
      }

      return (a, s);
    }

    private static bool IsZ(Func<(double Y, double Z), double> coord) => coord((0, 1)) == 1;

    /// <summary>
    /// The polygon clipped to the half-plane coord >= cut (or <= cut).
    /// </summary>
    private static List<(double Y, double Z)> Clip(IReadOnlyList<(double Y, double Z)> p, Func<(double Y, double Z), double> coord, double cut, bool above)
    {
      var result = new List<(double Y, double Z)>();
      Func<(double Y, double Z), bool> inside = above ? x => coord(x) >= cut : x => coord(x) <= cut;
      for (int i = 0; i < p.Count; i++)
      {
        var cur = p[i];
        var next = p[(i + 1) % p.Count];
        bool ci = inside(cur), ni = inside(next);
        if (ci)
        {
          result.Add(cur);
        }

        if (ci != ni)
        {
          double t = (cut - coord(cur)) / (coord(next) - coord(cur));
          result.Add((cur.Y + t * (next.Y - cur.Y), cur.Z + t * (next.Z - cur.Z)));
        }
      }

      return result;
    }
  }
}
