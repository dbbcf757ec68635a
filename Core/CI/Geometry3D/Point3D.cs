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

    /// <summary>Moves the point by the vector.</summary>
    public void Add(Vector3D vector)
    {
      X += vector.DirectionX;
      Y += vector.DirectionY;
      Z += vector.DirectionZ;
    }

    /// <summary>Moves the point by the vector.</summary>
    public void Offset(ref System.Windows.Media.Media3D.Vector3D vector)
    {
      X += vector.X;
      Y += vector.Y;
      Z += vector.Z;
    }

    /// <summary>Moves the point by the vector.</summary>
    public void Translate(ref System.Windows.Media.Media3D.Vector3D vector) => Offset(ref vector);

    /// <summary>The vector from b to a.</summary>
    public static Vector3D operator -(Point3D a, Point3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

    /// <summary>The vector from b to a.</summary>
    public static Vector3D operator -(Point3D a, IPoint3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

    /// <summary>True when each coordinate differs from the other point's by at most the tolerance.</summary>
    public bool IsEqualWithTolerance(IPoint3D other, double tolerance)
    {
      return System.Math.Abs(X - other.X) <= tolerance && System.Math.Abs(Y - other.Y) <= tolerance && System.Math.Abs(Z - other.Z) <= tolerance;
    }
  }
}
