using System;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
  /// <summary>
  /// An unbounded straight line: a point on it and its direction.
  /// </summary>
  public class StraightLine
  {
    public WM.Point3D Point;

    public WM.Vector3D Direction;

    public StraightLine()
    {
    }

    public StraightLine(ref WM.Point3D point, ref WM.Vector3D direction)
    {
      Point = point;
      Direction = direction;
    }

    /// <summary>The line through the segment.</summary>
    public StraightLine(ISegment3D segment)
    {
      Point = GeomOperation.ToMediaPoint(segment.StartPoint);
      Direction = GeomOperation.GetDirection(segment);
    }

    /// <summary>
    /// True when the point lies on the line within the distance tolerance; u is then its
    /// parameter along the direction from the line's point.
    /// </summary>
    public bool GetDistanceFromPoint(IPoint3D point, ref double u, double tolerance, double parameterTolerance, bool onlyPositive)
    {
      double len2 = Direction.X * Direction.X + Direction.Y * Direction.Y + Direction.Z * Direction.Z;
      if (len2 < 1e-24)
      {
        return false;
      }
      double dx = point.X - Point.X, dy = point.Y - Point.Y, dz = point.Z - Point.Z;
      u = (dx * Direction.X + dy * Direction.Y + dz * Direction.Z) / len2;
      double ex = dx - u * Direction.X, ey = dy - u * Direction.Y, ez = dz - u * Direction.Z;
      if (onlyPositive && u < -parameterTolerance)
      {
        return false;
      }
      return Math.Sqrt(ex * ex + ey * ey + ez * ez) <= tolerance;
    }

    /// <summary>The point of the line nearest to the point.</summary>
    public WM.Point3D GetClosestPoint(WM.Point3D point)
    {
      double len2 = Direction.LengthSquared;
      if (len2 < 1e-24)
      {
        return Point;
      }
      double u = WM.Vector3D.DotProduct(point - Point, Direction) / len2;
      return Point + u * Direction;
    }
  }
}
