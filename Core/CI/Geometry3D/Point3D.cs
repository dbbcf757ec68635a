using CI.DataModel;

namespace CI.Geometry3D
{
  public class Point3D : ModelItem, IPoint3D
  {
    public Point3D()
    {
    }

    public Point3D(IPoint3D source)
      : this(source.X, source.Y, source.Z)
    {
    }

    public Point3D(double x, double y, double z)
    {
      X = x;
      Y = y;
      Z = z;
    }

    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }

    /// <summary>True when each coordinate differs from the other point's by at most the tolerance.</summary>
    public bool IsEqualWithTolerance(IPoint3D other, double tolerance)
    {
      return System.Math.Abs(X - other.X) <= tolerance && System.Math.Abs(Y - other.Y) <= tolerance && System.Math.Abs(Z - other.Z) <= tolerance;
    }
  }
}
