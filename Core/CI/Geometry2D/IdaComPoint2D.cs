using System;
using System.Windows;

namespace CI.Geometry2D
{
  /// <summary>
  /// A point of the plane, as the connection library's 2D code holds it; it converts to and from
  /// System.Windows.Point either way.
  /// </summary>
  public struct IdaComPoint2D
  {
    public IdaComPoint2D(double x, double y)
    {
      X = x;
      Y = y;
    }

    public double X { get; set; }

    public double Y { get; set; }

    /// <summary>True when both coordinates differ by no more than the tolerance.</summary>
    public bool IsEqualWithTolerance1(IdaComPoint2D other, double tolerance) => Math.Abs(X - other.X) <= tolerance && Math.Abs(Y - other.Y) <= tolerance;

    public Point GetAsIdeaPoint() => new Point(X, Y);

    public static implicit operator Point(IdaComPoint2D point) => new Point(point.X, point.Y);

    public static implicit operator IdaComPoint2D(Point point) => new IdaComPoint2D(point.X, point.Y);
  }
}
