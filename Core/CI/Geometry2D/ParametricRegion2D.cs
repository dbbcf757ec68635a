using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A region of the plane given by its dimensions (metres): the base of the section shapes.
  /// Contours gives the region's outline and holes as polygons of
  /// (y, z) points in the section's axes; the section values are computed from them
  /// (<see cref="Characteristics.Characteristics.Calculate"/>).
  /// </summary>
  public abstract class ParametricRegion2D : IRegion2D
  {
    /// <summary>
    /// Where the region's own origin stands in the section.
    /// </summary>
    public double OffsetY { get; set; }

    public double OffsetZ { get; set; }

    /// <summary>
    /// The angle (radians, counter-clockwise) the region is turned by about its own origin.
    /// </summary>
    public double Rotation { get; set; }

    /// <summary>
    /// The polygons of the region in its own axes: solid parts, and holes (Hole true).
    /// </summary>
    protected abstract IEnumerable<Contour> GetLocalContours();

    /// <summary>
    /// The polygons of the region, placed in the section.
    /// </summary>
    public IEnumerable<Contour> Contours
    {
      get
      {
        double cos = Math.Cos(Rotation), sin = Math.Sin(Rotation);
        return GetLocalContours().Select(c => new Contour(c.Points.Select(p => (p.Y * cos - p.Z * sin + OffsetY, p.Y * sin + p.Z * cos + OffsetZ)).ToList(), c.Hole));
      }
    }

    /// <summary>
    /// The torsion constant. By default Saint-Venant's approximation for a compact solid,
    /// A^4 / (40 Ip); the thin-walled and hollow shapes give their own.
    /// </summary>
    public virtual double TorsionConstant
    {
      get
      {
        var c = Characteristics.Characteristics.Calculate(new[] { this });
        double ip = c.Ix + c.Iy;
        return ip > 0 ? Math.Pow(c.A, 4) / (40 * ip) : 0;
      }
    }

    /// <summary>
    /// A polygon of the region: its points in order, and whether it is a hole.
    /// </summary>
    public sealed record Contour(IReadOnlyList<(double Y, double Z)> Points, bool Hole = false);

    /// <summary>
    /// A solid rectangle by its corner (y, z) and its width and height.
    /// </summary>
    protected static Contour Rect(double y, double z, double width, double height, bool hole = false) =>
      new(new List<(double, double)> { (y, z), (y + width, z), (y + width, z + height), (y, z + height) }, hole);

    /// <summary>
    /// A polygon of the points, y and/or z negated (a section mirrored about its z axis negates y,
    /// about its y axis negates z).
    /// </summary>
    protected static Contour Polygon(IEnumerable<(double Y, double Z)> points, bool negateY = false, bool negateZ = false, bool hole = false)
    {
      var list = points.Select(p => (negateY ? -p.Y : p.Y, negateZ ? -p.Z : p.Z)).ToList();
      return new Contour(list, hole);
    }

    /// <summary>
    /// A circle (or ellipse) of the radii about (y, z), as a polygon of straight chords of at most
    /// the angle step (radians; 0 gives 64 chords).
    /// </summary>
    protected static Contour Ellipse(double y, double z, double ry, double rz, double step = 0, bool hole = false)
    {
      int n = step > 0 ? Math.Max(8, (int)Math.Ceiling(2 * Math.PI / step)) : 64;
      var points = new List<(double, double)>();
      for (int i = 0; i < n; i++)
      {
        double a = 2 * Math.PI * i / n;
        points.Add((y + ry * Math.Cos(a), z + rz * Math.Sin(a)));
      }

      return new Contour(points, hole);
    }

    /// <summary>
    /// The points with the corner at index rounded by an arc of the radius (a fillet at a re-entrant
    /// corner adds material, at an outer corner takes it off); a zero radius leaves the corner.
    /// </summary>
    protected static List<(double Y, double Z)> Round(List<(double Y, double Z)> points, int index, double radius, int arcPoints = 16)
    {
      if (radius <= 0)
      {
        return points;
      }

      int n = points.Count;
      var p = points[index];
      var a = points[(index - 1 + n) % n];
      var b = points[(index + 1) % n];
      (double y, double z) u = Unit(a.Y - p.Y, a.Z - p.Z), v = Unit(b.Y - p.Y, b.Z - p.Z);
      double cos = u.y * v.y + u.z * v.z;
      double half = Math.Acos(Math.Clamp(cos, -1, 1)) / 2;
      if (half < 1e-9 || Math.Abs(half - Math.PI / 2) < 1e-9)
      {
        return points;
      }

      double t = radius / Math.Tan(half);
      var s = (Y: p.Y + u.y * t, Z: p.Z + u.z * t);
      var e = (Y: p.Y + v.y * t, Z: p.Z + v.z * t);
      var bis = Unit(u.y + v.y, u.z + v.z);
      double d = radius / Math.Sin(half);
      var c = (Y: p.Y + bis.y * d, Z: p.Z + bis.z * d);
      double a0 = Math.Atan2(s.Z - c.Z, s.Y - c.Y), a1 = Math.Atan2(e.Z - c.Z, e.Y - c.Y);
      double sweep = a1 - a0;
      while (sweep > Math.PI) sweep -= 2 * Math.PI;
      while (sweep < -Math.PI) sweep += 2 * Math.PI;
      // The points between the arc's ends stand a little out of it, so that the chords take in the
      // arc's own area (the sector of each chord that of its angle).
      double step = Math.Abs(sweep) / arcPoints;
      double outer = radius * Math.Sqrt(step / Math.Sin(step));
      var arc = new List<(double Y, double Z)>();
      for (int i = 0; i <= arcPoints; i++)
      {
        double ang = a0 + sweep * i / arcPoints;
        double r = i == 0 || i == arcPoints ? radius : outer;
        arc.Add((c.Y + r * Math.Cos(ang), c.Z + r * Math.Sin(ang)));
      }

      var result = new List<(double Y, double Z)>(points);
      result.RemoveAt(index);
      result.InsertRange(index, arc);
      return result;
    }

    /// <summary>
    /// Rounds several corners, given by their indices in the unrounded polygon.
    /// </summary>
    protected static List<(double Y, double Z)> Round(List<(double Y, double Z)> points, IEnumerable<(int Index, double Radius)> corners)
    {
      var result = points;
      foreach (var corner in corners.OrderByDescending(x => x.Index))
      {
        result = Round(result, corner.Index, corner.Radius);
      }

      return result;
    }

    /// <summary>
    /// A T standing on its web (width bw, centred on the z axis, from z = 0) under its flange (width b,
    /// depth hf, its top at z = h), with chamfers under the flange: leftW and rightW wide, hH high.
    /// </summary>
    protected static List<(double Y, double Z)> TOutline(double b, double h, double hf, double bw, double leftW, double hH, double rightW) =>
      new()
      {
        (-bw / 2, 0), (bw / 2, 0), (bw / 2, h - hf - (rightW > 0 ? hH : 0)), (bw / 2 + rightW, h - hf), (b / 2, h - hf), (b / 2, h),
        (-b / 2, h), (-b / 2, h - hf), (-bw / 2 - leftW, h - hf), (-bw / 2, h - hf - (leftW > 0 ? hH : 0)),
      };

    /// <summary>
    /// A double T: flange b wide and hf deep, its top at z = h; webs bw wide, their centres s apart,
    /// from z = 0, with chamfers cw wide and ch high under the flange.
    /// </summary>
    protected static IEnumerable<Contour> TTOutline(double b, double h, double hf, double bw, double s, double cw, double ch)
    {
      double zf = h - hf, zc = zf - (cw > 0 ? ch : 0);
      var p = new List<(double Y, double Z)> { (-b / 2, h), (-b / 2, zf) };
      foreach (double yc in new[] { -s / 2, s / 2 })
      {
        p.AddRange(new[] { (yc - bw / 2 - cw, zf), (yc - bw / 2, zc), (yc - bw / 2, 0.0), (yc + bw / 2, 0.0), (yc + bw / 2, zc), (yc + bw / 2 + cw, zf) });
      }

      p.AddRange(new[] { (b / 2, zf), (b / 2, h) });
      yield return new Contour(p);
    }

    /// <summary>
    /// An L with its corner at the origin: height h, width b, legs th thick, a chamfer sh at the
    /// inner corner.
    /// </summary>
    protected static List<(double Y, double Z)> LOutline(double h, double b, double th, double sh) =>
      new() { (0, 0), (b, 0), (b, th), (th + sh, th), (th, th + sh), (th, h), (0, h) };

    /// <summary>
    /// An I on the z axis from z = 0 to h: top flange bt x tt, bottom flange bb x tb, web tw; the
    /// flanges grow towards the web by th (top) and bh (bottom) over their whole outstand.
    /// </summary>
    protected static List<(double Y, double Z)> IOutline(double h, double bt, double tt, double th, double bb, double tb, double bh, double tw) =>
      new()
      {
        (-bb / 2, 0), (bb / 2, 0), (bb / 2, tb), (tw / 2, tb + bh), (tw / 2, h - tt - th), (bt / 2, h - tt), (bt / 2, h),
        (-bt / 2, h), (-bt / 2, h - tt), (-tw / 2, h - tt - th), (-tw / 2, tb + bh), (-bb / 2, tb),
      };

    /// <summary>
    /// An I on the z axis from z = 0 to h: bottom flange bbf x hbf sloping up to the web over hbfh;
    /// web bw; top flange htf thick reaching left and right of the web, with chamfers bwh wide and
    /// htfh high under it.
    /// </summary>
    protected static List<(double Y, double Z)> IChamferOutline(double bbf, double hbf, double hbfh, double bw, double h, double htfh, double htf, double left, double right, double bwh) =>
      new()
      {
        (-bbf / 2, 0), (bbf / 2, 0), (bbf / 2, hbf), (bw / 2, hbf + hbfh), (bw / 2, h - htf - htfh), (bw / 2 + bwh, h - htf),
        (bw / 2 + right, h - htf), (bw / 2 + right, h), (-bw / 2 - left, h), (-bw / 2 - left, h - htf), (-bw / 2 - bwh, h - htf),
        (-bw / 2, h - htf - htfh), (-bw / 2, hbf + hbfh), (-bbf / 2, hbf),
      };

    /// <summary>
    /// A box girder from z = 0 to h: top slab bw wide, its cantilevers c long from the webs' tops,
    /// thinning from htfEdge at the webs to hf2 at the tips; bottom slab bw2 wide and hf thick; webs
    /// bw3 thick (measured across); the top slab htfMid thick over the cell.
    /// </summary>
    protected static IEnumerable<Contour> BoxOutline(double bw, double bw2, double bw3, double h, double c, double htfEdge, double htfMid, double hf, double hf2)
    {
      yield return new Contour(new List<(double, double)>
      {
        (-bw2 / 2, 0), (bw2 / 2, 0), (bw / 2 - c, h - htfEdge), (bw / 2, h - hf2), (bw / 2, h), (-bw / 2, h), (-bw / 2, h - hf2), (-bw / 2 + c, h - htfEdge),
      });
      double yb = bw2 / 2 - bw3, yt = bw / 2 - c - bw3;
      if (yb > 0 && yt > 0 && h - htfMid > hf)
      {
        yield return new Contour(new List<(double, double)> { (-yb, hf), (yb, hf), (yt, h - htfMid), (-yt, h - htfMid) }, true);
      }
    }

    /// <summary>
    /// The centres of the ribs of a sheet of the pitch under a slab of the width centred at y = 0.
    /// </summary>
    protected static IEnumerable<double> RibCentres(double width, double pitch)
    {
      if (pitch <= 0)
      {
        yield break;
      }

      for (double y = -width / 2 + pitch / 2; y + pitch / 2 <= width / 2 + 1e-9; y += pitch)
      {
        yield return y;
      }
    }

    /// <summary>
    /// The torsion constant of a closed rectangular tube (Bredt): b x h outside, wall t, corners of
    /// the mean radius rc.
    /// </summary>
    protected static double BredtTorsion(double b, double h, double t, double rc)
    {
      double am = (b - t) * (h - t) - rc * rc * (4 - Math.PI);
      double p = 2 * ((b - t) + (h - t)) - 2 * rc * (4 - Math.PI);
      return p > 0 ? 4 * am * am * t / p + p * Math.Pow(t, 3) / 3 : 0;
    }

    /// <summary>
    /// The torsion constant of a solid rectangle (Roark): a c^3 (1/3 - 0.21 c/a (1 - c^4 / 12 a^4)),
    /// a the longer side.
    /// </summary>
    protected static double RectangleTorsion(double b, double h)
    {
      double a = Math.Max(b, h), c = Math.Min(b, h);
      return a > 0 ? a * Math.Pow(c, 3) * (1.0 / 3 - 0.21 * c / a * (1 - Math.Pow(c, 4) / (12 * Math.Pow(a, 4)))) : 0;
    }

    private static (double y, double z) Unit(double y, double z)
    {
      double l = Math.Sqrt(y * y + z * z);
      return l > 0 ? (y / l, z / l) : (0, 0);
    }
  }
}
