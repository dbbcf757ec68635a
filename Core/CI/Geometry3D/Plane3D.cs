using System;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
  /// <summary>
  /// A plane: a point on it and its unit normal.
  /// </summary>
  public class Plane3D
  {
    private double px, py, pz;
    private double nx, ny, nz = 1.0;

    public Plane3D()
    {
    }

    public Plane3D(WM.Point3D point, WM.Vector3D normal)
    {
      Point = point;
      Normal = normal;
    }

    /// <summary>A point on the plane.</summary>
    public WM.Point3D Point
    {
      get => new WM.Point3D(px, py, pz);
      set
      {
        px = value.X;
        py = value.Y;
        pz = value.Z;
      }
    }

    /// <summary>A system taken where a plane is wanted: its x-y plane, the whole system kept (see <see cref="SystemPlane"/>).</summary>
    public static implicit operator Plane3D(Matrix44 system) => new SystemPlane(system);

    public WM.Point3D PointOnPlane { get => Point; set => Point = value; }

    public WM.Point3D Origin { get => Point; set => Point = value; }

    /// <summary>The unit normal of the plane (a given normal is made unit).</summary>
    public WM.Vector3D Normal
    {
      get => new WM.Vector3D(nx, ny, nz);
      set
      {
        double m = Math.Sqrt(value.X * value.X + value.Y * value.Y + value.Z * value.Z);
        if (m > 0)
        {
          nx = value.X / m;
          ny = value.Y / m;
          nz = value.Z / m;
        }
      }
    }

    public WM.Vector3D NormalVector { get => Normal; set => Normal = value; }

    public void SetNormal(WM.Vector3D normal) => Normal = normal;

    public void SetDirVector(WM.Vector3D normal) => Normal = normal;

    public void SetOrigin(WM.Point3D point) => Point = point;

    /// <summary>The signed distance of the point from the plane, positive on the normal's side.</summary>
    public double GetDistanceToPoint(ref WM.Point3D point) => Distance(point.X, point.Y, point.Z);

    public double GetDistanceToPoint(IPoint3D point) => Distance(point.X, point.Y, point.Z);

    public double DistanceTo(ref WM.Point3D point) => Distance(point.X, point.Y, point.Z);

    public double DistanceTo(IPoint3D point) => Distance(point.X, point.Y, point.Z);

    /// <summary>The point where the line through the point in the direction meets the plane; NaN when they are parallel.</summary>
    public WM.Point3D ProjectPoint(WM.Point3D point, WM.Vector3D direction) => GetIntersection(point, direction);

    public WM.Point3D GetIntersection(WM.Point3D point, WM.Vector3D direction)
    {
      double denominator = nx * direction.X + ny * direction.Y + nz * direction.Z;
      if (Math.Abs(denominator) < 1e-14)
      {
        return new WM.Point3D(double.NaN, double.NaN, double.NaN);
      }
      double t = -Distance(point.X, point.Y, point.Z) / denominator;
      return new WM.Point3D(point.X + t * direction.X, point.Y + t * direction.Y, point.Z + t * direction.Z);
    }

    public WM.Point3D GetIntersection(ref StraightLine line) => GetIntersection(line.Point, line.Direction);

    public WM.Point3D IntersectionWith(ref StraightLine line) => GetIntersection(line.Point, line.Direction);

    /// <summary>The point where the line through the segment meets the plane; NaN when parallel.</summary>
    public WM.Point3D GetIntersection(ISegment3D segment) => GetIntersection(GeomOperation.ToMediaPoint(segment.StartPoint), GeomOperation.GetDirection(segment));

    public WM.Point3D IntersectionWith(ISegment3D segment) => GetIntersection(segment);

    /// <summary>The plane moved along its normal by the distance.</summary>
    public Plane3D MoveAlongZ(double distance)
    {
      return new Plane3D(new WM.Point3D(px + nx * distance, py + ny * distance, pz + nz * distance), Normal);
    }

    private double Distance(double x, double y, double z) => (x - px) * nx + (y - py) * ny + (z - pz) * nz;
  }
}
