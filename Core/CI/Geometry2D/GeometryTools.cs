using System.Linq;
using System.Windows;
using CI.Geometry3D;

namespace CI.Geometry2D
{
  /// <summary>
  /// Passing polygons between 3D space and the x-y plane of a system.
  /// </summary>
  public static class GeometryTools
  {
    /// <summary>The polygon placed in the x-y plane of the system, as a polyline (open for two points, closed otherwise).</summary>
    public static IPolyLine3D ConvertTo3D(IPolygon2D polygon, IMatrix44 lcs)
    {
      if (polygon.Count == 2)
      {
        return new PolyLine3D(new ISegment3D[] { new LineSegment3D(Geometry2DExtensions.Up(polygon[0], lcs), Geometry2DExtensions.Up(polygon[1], lcs)) });
      }
      return polygon.ToPolyLine().ToPolyLine3D(lcs);
    }

    /// <summary>The polygon taken into the x-y plane of the system.</summary>
    public static IPolygon2D ConvertToPolygon2D(Polygon3D polygon, IMatrix44 lcs)
    {
      return new Polygon2D(polygon.Select(p => Geometry2DExtensions.Down(new CI.Geometry3D.Point3D(p.X, p.Y, p.Z), lcs)));
    }

    /// <summary>The polyline in the system's xy plane (its arcs as arcs through their middle points).</summary>
    public static IPolyLine2D ConvertTo2D(IPolyLine3D polyline, IMatrix44 lcs) => polyline.ConvertToPolyLine2D(lcs);
  }
}
