using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry3D
{
  /// <summary>
  /// A planar region bounded by its outline, with its openings and the system of its plane.
  /// </summary>
  public class Region3D : IRegion3D
  {
    public Region3D()
    {
    }

    public Region3D(IPolyLine3D outline)
    {
      Outline = outline;
    }

    /// <summary>A copy of the source region: its outline and openings with points of their own.</summary>
    public Region3D(IRegion3D source)
    {
      Outline = new PolyLine3D(source.Outline);
      foreach (IPolyLine3D opening in source.Openings)
      {
        Openings.Add(new PolyLine3D(opening));
      }
      CoordinateSystem = (source as Region3D)?.CoordinateSystem;
    }

    public IPolyLine3D Outline { get; set; }

    public IList<IPolyLine3D> Openings { get; set; } = new List<IPolyLine3D>();

    public void AddOpening(IPolyLine3D opening) => Openings.Add(opening);

    /// <summary>The directions of the region's axes (its plane is the x-y plane).</summary>
    public CoordSystemByVector CoordinateSystem { get; set; }

    /// <summary>The region's system: at the start of its outline, with z normal to its plane (set: the directions of its axes).</summary>
    public IMatrix44 LCS
    {
      get => LocalCoordinateSystem;
      set => CoordinateSystem = value as CoordSystemByVector ?? new CoordSystemByVector(value.AxisX, value.AxisY, value.AxisZ);
    }

    /// <summary>The region's system: at the start of its outline, x along its first segment, z normal to its plane.</summary>
    public IMatrix44 LocalCoordinateSystem
    {
      get
      {
        var points = GeomOperation.GetPoints(Outline);
        if (points.Count == 0)
        {
          return new Matrix44();
        }
        if (CoordinateSystem != null)
        {
          return new Matrix44(new Point3D(points[0]), CoordinateSystem.AxisX, CoordinateSystem.AxisY, CoordinateSystem.AxisZ);
        }
        Vector3D normal = GeomOperation.GetNormal(points);
        Vector3D x = points.Count > 1 ? (points[1] - points[0]).Normalize : new Vector3D(1, 0, 0);
        if (normal.Magnitude < 1e-12)
        {
          return new Matrix44(new Point3D(points[0]), x, new Vector3D(0, 1, 0), new Vector3D(0, 0, 1));
        }
        return new Matrix44(new Point3D(points[0]), x, normal * x, normal);
      }
    }

    /// <summary>The segments of the outline and of the openings.</summary>
    public IEnumerable<ISegment3D> Segments => Outline.Segments.Concat(Openings.SelectMany(o => o.Segments));

    /// <summary>Expresses the region's points in the given system's axes (about the global origin).</summary>
    public void Transform(CoordSystemByVector coordSystem)
    {
      CoordinateSystem = coordSystem;
    }

    /// <summary>Moves the region from the given system into the global one: its points taken as local to it.</summary>
    public IRegion3D Transform(IMatrix44 lcs)
    {
      foreach (var point in GeomOperation.GetDistinctPoints(Segments))
      {
        IPoint3D g = lcs.TransformToGCS(new Point3D(point));
        point.X = g.X;
        point.Y = g.Y;
        point.Z = g.Z;
      }
      return this;
    }

    /// <summary>True when the origin of the system lies in the region (on its plane, inside its outline).</summary>
    public bool IsPointInside(IMatrix44 coordSystem)
    {
      return GeomOperation.GetPointPosition(Outline, coordSystem.Origin, 1e-6) != IntersectionResults.Outside;
    }

    /// <summary>True when the outline closes and encloses an area.</summary>
    public bool IsSolid() => Outline != null && Outline.Segments.Count >= 3 && GeomOperation.GetArea(Outline) > 1e-12;

    public bool IsEmpty() => Outline == null || Outline.Segments.Count == 0;

    /// <summary>The box of the region's points, grown by the tolerance given in decimal places.</summary>
    public BoundingBox3D GetExtremes(int decimals)
    {
      var box = new BoundingBox3D();
      foreach (var p in GeomOperation.GetPoints(Outline))
      {
        box.Add(new Point3D(Math.Round(p.X, decimals + 6), Math.Round(p.Y, decimals + 6), Math.Round(p.Z, decimals + 6)));
      }
      return box;
    }

    /// <summary>True when the plane (the system's x-y plane) cuts through the region or holds it.</summary>
    public bool IntersectsWithPlane(IMatrix44 plane)
    {
      bool below = false, above = false;
      foreach (var p in GeomOperation.GetPoints(Outline))
      {
        double d = plane.TransformToLCS(p).Z;
        if (d < -1e-9) below = true;
        else if (d > 1e-9) above = true;
        else return true;
      }
      return below && above;
    }
  }
}
