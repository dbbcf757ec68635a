using System;

namespace CI.Geometry3D
{
  /// <summary>
  /// A vector in 3D space, given by its components: a * b is the cross product, a | b the dot
  /// product.
  /// </summary>
  public class Vector3D
  {
    public Vector3D()
    {
    }

    public Vector3D(double x, double y, double z)
    {
      DirectionX = x;
      DirectionY = y;
      DirectionZ = z;
    }

    public Vector3D(Vector3D source)
      : this(source.DirectionX, source.DirectionY, source.DirectionZ)
    {
    }

    public double DirectionX { get; set; }
    public double DirectionY { get; set; }
    public double DirectionZ { get; set; }

    public double Magnitude => Math.Sqrt(DirectionX * DirectionX + DirectionY * DirectionY + DirectionZ * DirectionZ);

    /// <summary>The unit vector of the same direction; a zero vector stays zero.</summary>
    public Vector3D Normalize
    {
      get
      {
        double m = Magnitude;
        return m > 0.0 ? new Vector3D(DirectionX / m, DirectionY / m, DirectionZ / m) : new Vector3D(0, 0, 0);
      }
    }

    /// <summary>The length of the vector.</summary>
    public double Length => Magnitude;

    /// <summary>The unit vector of the same direction.</summary>
    public Vector3D Normalized => Normalize;

    /// <summary>The unit vector of the same direction.</summary>
    public Vector3D GetNormalized() => Normalize;

    /// <summary>The cross product with the other vector.</summary>
    public Vector3D Cross(Vector3D other) => this * other;

    /// <summary>The cross product with the other vector.</summary>
    public Vector3D GetCrossProduct(Vector3D other) => this * other;

    /// <summary>The vector as a Media3D vector.</summary>
    public static implicit operator System.Windows.Media.Media3D.Vector3D(Vector3D v) => new System.Windows.Media.Media3D.Vector3D(v.DirectionX, v.DirectionY, v.DirectionZ);

    public static Vector3D operator +(Vector3D a, Vector3D b) => new Vector3D(a.DirectionX + b.DirectionX, a.DirectionY + b.DirectionY, a.DirectionZ + b.DirectionZ);

    public static Vector3D operator -(Vector3D a, Vector3D b) => new Vector3D(a.DirectionX - b.DirectionX, a.DirectionY - b.DirectionY, a.DirectionZ - b.DirectionZ);

    public static Vector3D operator -(Vector3D a) => new Vector3D(-a.DirectionX, -a.DirectionY, -a.DirectionZ);

    public static Vector3D operator *(Vector3D a, double s) => new Vector3D(a.DirectionX * s, a.DirectionY * s, a.DirectionZ * s);

    public static Vector3D operator *(double s, Vector3D a) => a * s;

    public static Vector3D operator /(Vector3D a, double s) => new Vector3D(a.DirectionX / s, a.DirectionY / s, a.DirectionZ / s);

    /// <summary>The cross product.</summary>
    public static Vector3D operator *(Vector3D a, Vector3D b) => new Vector3D(
      a.DirectionY * b.DirectionZ - a.DirectionZ * b.DirectionY,
      a.DirectionZ * b.DirectionX - a.DirectionX * b.DirectionZ,
      a.DirectionX * b.DirectionY - a.DirectionY * b.DirectionX);

    /// <summary>The dot product.</summary>
    public static double operator |(Vector3D a, Vector3D b) => a.DirectionX * b.DirectionX + a.DirectionY * b.DirectionY + a.DirectionZ * b.DirectionZ;
  }
}
