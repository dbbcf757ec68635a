using System;
using System.Windows;

namespace CI.Geometry2D
{
  /// <summary>
  /// Intersections of planar lines given by a point and a direction.
  /// </summary>
  public static class GeomTools2D
  {
    /// <summary>The bounding rectangle of the polygon's points.</summary>
    public static System.Windows.Rect GetBoundingBox2D(IPolygon2D polygon) => polygon.Bounds;

    /// <summary>
    /// The point where the line through p1 along d1 crosses the line through p2 along d2
    /// (NaN coordinates when they are parallel).
    /// </summary>
    public static Point LineIntersection(Point p1, Vector d1, Point p2, Vector d2)
    {
      double det = Vector.CrossProduct(d1, d2);
      if (det == 0)
      {
        return new Point(double.NaN, double.NaN);
      }

      double t = Vector.CrossProduct(p2 - p1, d2) / det;
      return p1 + (t * d1);
    }

    /// <summary>
    /// The crossing of the segments p1..p1+d1 and p2..p2+d2: Intersection when they cross within
    /// both (ends included, within precision), NoIntersection when the lines cross outside them,
    /// Parallel when they do not cross.
    /// </summary>
    public static IntersectionInfo LineIntersection(Point p1, Vector d1, Point p2, Vector d2, out Point intersection, double precision)
    {
      double det = Vector.CrossProduct(d1, d2);
      if (Math.Abs(det) <= precision * d1.Length * d2.Length)
      {
        intersection = new Point(double.NaN, double.NaN);
        return IntersectionInfo.Parallel;
      }

      double t = Vector.CrossProduct(p2 - p1, d2) / det;
      double u = Vector.CrossProduct(p2 - p1, d1) / det;
      intersection = p1 + (t * d1);
      double tol = 1e-9;
      return t >= -tol && t <= 1 + tol && u >= -tol && u <= 1 + tol ? IntersectionInfo.Intersection : IntersectionInfo.NoIntersection;
    }
  }
}
