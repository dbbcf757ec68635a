using System;
using CI.Geometry2D;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
  /// <summary>
  /// An axis-aligned box: its minimum and maximum corners. A new box is empty (its minimum above
  /// its maximum) until a point is added. Length runs along x, Width along y, Height along z.
  /// </summary>
  public class BoundingBox3D
  {
    public BoundingBox3D()
    {
    }

    public BoundingBox3D(BoundingBox3D source)
    {
      MinimumValue = new Point3D(source.MinimumValue);
      MaximumValue = new Point3D(source.MaximumValue);
    }

    public Point3D MinimumValue { get; set; } = new Point3D(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);

    public Point3D MaximumValue { get; set; } = new Point3D(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);

    public Point3D MinPoint => MinimumValue;

    public Point3D MaxPoint => MaximumValue;

    public double Length => MaximumValue.X - MinimumValue.X;

    public double Width => MaximumValue.Y - MinimumValue.Y;

    public double Height => MaximumValue.Z - MinimumValue.Z;

    /// <summary>The extents along x, y and z.</summary>
    public WM.Vector3D Size => new WM.Vector3D(Length, Width, Height);

    /// <summary>Grows the box to hold the point.</summary>
    public void Add(IPoint3D point)
    {
      MinimumValue.X = Math.Min(MinimumValue.X, point.X);
      MinimumValue.Y = Math.Min(MinimumValue.Y, point.Y);
      MinimumValue.Z = Math.Min(MinimumValue.Z, point.Z);
      MaximumValue.X = Math.Max(MaximumValue.X, point.X);
      MaximumValue.Y = Math.Max(MaximumValue.Y, point.Y);
      MaximumValue.Z = Math.Max(MaximumValue.Z, point.Z);
    }

    public void Expand(IPoint3D point) => Add(point);

    /// <summary>Grows the box by the margin on every side.</summary>
    public void Include(double margin)
    {
      MinimumValue.X -= margin;
      MinimumValue.Y -= margin;
      MinimumValue.Z -= margin;
      MaximumValue.X += margin;
      MaximumValue.Y += margin;
      MaximumValue.Z += margin;
    }

    /// <summary>
    /// True when the ray passes through the box (slab test); the ray's Tmin and Tmax are then
    /// where it enters and leaves it.
    /// </summary>
    public bool HasIntersection(ref Ray ray)
    {
      double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
      if (!Slab(ray.OriginX, ray.DirectionX, MinimumValue.X, MaximumValue.X, ref tmin, ref tmax)
        || !Slab(ray.OriginY, ray.DirectionY, MinimumValue.Y, MaximumValue.Y, ref tmin, ref tmax)
        || !Slab(ray.OriginZ, ray.DirectionZ, MinimumValue.Z, MaximumValue.Z, ref tmin, ref tmax))
      {
        return false;
      }
      ray.Tmin = tmin;
      ray.Tmax = tmax;
      return true;
    }

    /// <summary>1 when the point is inside the box, 0 on its surface, -1 outside (tolerance 1e-9).</summary>
    public int PointLocation(IPoint3D point)
    {
      PointContainmentResult r = Contains(point);
      return r == PointContainmentResult.Inside ? 1 : r == PointContainmentResult.Boundary ? 0 : -1;
    }

    public PointContainmentResult Contains(IPoint3D point)
    {
      const double tol = 1e-9;
      if (point.X < MinimumValue.X - tol || point.X > MaximumValue.X + tol
        || point.Y < MinimumValue.Y - tol || point.Y > MaximumValue.Y + tol
        || point.Z < MinimumValue.Z - tol || point.Z > MaximumValue.Z + tol)
      {
        return PointContainmentResult.Outside;
      }
      if (point.X > MinimumValue.X + tol && point.X < MaximumValue.X - tol
        && point.Y > MinimumValue.Y + tol && point.Y < MaximumValue.Y - tol
        && point.Z > MinimumValue.Z + tol && point.Z < MaximumValue.Z - tol)
      {
        return PointContainmentResult.Inside;
      }
      return PointContainmentResult.Boundary;
    }

    private static bool Slab(double origin, double direction, double min, double max, ref double tmin, ref double tmax)
    {
      if (Math.Abs(direction) < 1e-14)
      {
        return origin >= min - 1e-10 && origin <= max + 1e-10;
      }
      double t1 = (min - origin) / direction, t2 = (max - origin) / direction;
      tmin = Math.Max(tmin, Math.Min(t1, t2));
      tmax = Math.Min(tmax, Math.Max(t1, t2));
      return tmin <= tmax + 1e-12;
    }
  }
}
