using System;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
  /// <summary>
  /// Conversions between the model's points and vectors and the Media3D ones, and the few
  /// operations on them that the connection code names.
  /// </summary>
  public static class Media3DExtensions
  {
    public static WM.Point3D ToPoint3D(this IPoint3D point) => new WM.Point3D(point.X, point.Y, point.Z);

    public static WM.Point3D ToPoint3d(this IPoint3D point) => new WM.Point3D(point.X, point.Y, point.Z);

    public static WM.Point3D ToMedia(this IPoint3D point) => new WM.Point3D(point.X, point.Y, point.Z);

    public static WM.Point3D ToMediaPoint3D(this IPoint3D point) => new WM.Point3D(point.X, point.Y, point.Z);

    public static Point3D ToPoint3D(this WM.Point3D point) => new Point3D(point.X, point.Y, point.Z);

    public static IPoint3D ToIPoint3D(this WM.Point3D point) => new Point3D(point.X, point.Y, point.Z);

    public static IPoint3D ConvertToIPoint3D(this WM.Point3D point) => new Point3D(point.X, point.Y, point.Z);

    public static Vector3D ToVector3D(this WM.Vector3D vector) => new Vector3D(vector.X, vector.Y, vector.Z);

    public static Vector3D ToVector(this WM.Vector3D vector) => new Vector3D(vector.X, vector.Y, vector.Z);

    public static Vector3D ConvertToVector3D(this WM.Vector3D vector) => new Vector3D(vector.X, vector.Y, vector.Z);

    public static WM.Vector3D ToMediaVector3D(this Vector3D vector) => new WM.Vector3D(vector.DirectionX, vector.DirectionY, vector.DirectionZ);

    public static WM.Vector3D ToMediaVector(this Vector3D vector) => new WM.Vector3D(vector.DirectionX, vector.DirectionY, vector.DirectionZ);

    public static WM.Point3D ToMediaPoint(this Vector3D vector) => new WM.Point3D(vector.DirectionX, vector.DirectionY, vector.DirectionZ);

    public static double Dot(this WM.Vector3D a, WM.Vector3D b) => WM.Vector3D.DotProduct(a, b);

    public static WM.Vector3D Multiply(this WM.Vector3D vector, double factor) => vector * factor;

    public static bool IsNaN(this WM.Point3D point) => double.IsNaN(point.X) || double.IsNaN(point.Y) || double.IsNaN(point.Z);

    /// <summary>The point with coordinates nearer to zero than the limit set to zero.</summary>
    public static WM.Point3D NormalizeSmallValues(this WM.Point3D point, double limit, string message)
    {
      return new WM.Point3D(Math.Abs(point.X) < limit ? 0 : point.X, Math.Abs(point.Y) < limit ? 0 : point.Y, Math.Abs(point.Z) < limit ? 0 : point.Z);
    }

    /// <summary>The vector from the point to the other.</summary>
    public static Vector3D VectorTo(this IPoint3D point, IPoint3D other) => new Vector3D(other.X - point.X, other.Y - point.Y, other.Z - point.Z);

    /// <summary>The point moved by the vector (the point itself stays).</summary>
    public static IPoint3D Add(this IPoint3D point, Vector3D vector)
    {
      return new Point3D(point.X + vector.DirectionX, point.Y + vector.DirectionY, point.Z + vector.DirectionZ);
    }

    /// <summary>The vector from the other point to the point.</summary>
    public static Vector3D Subtract(this IPoint3D point, IPoint3D other) => new Vector3D(point.X - other.X, point.Y - other.Y, point.Z - other.Z);

    /// <summary>The Media3D point in the system's local coordinates.</summary>
    public static WM.Point3D TransformToLCS(this IMatrix44 lcs, WM.Point3D point) => lcs.TransformToLCS(point.ToPoint3D()).ToPoint3D();

    /// <summary>The Media3D point, given in the system's local coordinates, in global coordinates.</summary>
    public static WM.Point3D TransformToGCS(this IMatrix44 lcs, WM.Point3D point) => lcs.TransformToGCS(point.ToPoint3D()).ToPoint3D();

    public static bool IsEqual(this IPoint3D point, IPoint3D other, double tolerance) => GeomOperation.GetLength(point, other) <= tolerance;

    public static bool AlmostEqualTo(this IPoint3D point, IPoint3D other, double tolerance) => GeomOperation.GetLength(point, other) <= tolerance;

    /// <summary>The vector of the segment from its start to its end.</summary>
    public static WM.Vector3D Vector(this ISegment3D segment) => GeomOperation.GetDirection(segment);

    /// <summary>True when the two segments have the same end points (in either order) within the tolerance.</summary>
    public static bool IsEqual(this ISegment3D segment, ISegment3D other, double tolerance)
    {
      return (segment.StartPoint.IsEqual(other.StartPoint, tolerance) && segment.EndPoint.IsEqual(other.EndPoint, tolerance))
        || (segment.StartPoint.IsEqual(other.EndPoint, tolerance) && segment.EndPoint.IsEqual(other.StartPoint, tolerance));
    }

    public static IPoint3D GetStart(this ISegment3D segment) => segment.StartPoint;

    extension(ISegment3D segment)
    {
      /// <summary>The vector of the segment from its start to its end.</summary>
      public WM.Vector3D Direction => GeomOperation.GetDirection(segment);
    }

    extension(IMatrix44 matrix)
    {
      public Vector3D GetXAxis() => matrix.AxisX;

      public Vector3D GetYAxis() => matrix.AxisY;

      public Vector3D GetZAxis() => matrix.AxisZ;

      public IPoint3D GetOrigin() => matrix.Origin;

      public Vector3D GetX() => matrix.AxisX;

      public Vector3D GetY() => matrix.AxisY;

      public Vector3D GetZ() => matrix.AxisZ;

      /// <summary>The global point in this system.</summary>
      public WM.Point3D GlobToLoc(WM.Point3D point) => matrix.TransformToLCS(new Point3D(point.X, point.Y, point.Z)).ToPoint3D();

      /// <summary>The global vector in this system.</summary>
      public WM.Vector3D GlobToLoc(WM.Vector3D vector) => matrix.TransformToLCS(vector.ToVector3D()).ToMediaVector3D();

      /// <summary>The global vector in this system.</summary>
      public WM.Vector3D TransformToLCS(WM.Vector3D vector) => matrix.TransformToLCS(vector.ToVector3D()).ToMediaVector3D();

      /// <summary>The global point in this system.</summary>
      public WM.Point3D Transform(WM.Point3D point) => matrix.TransformToLCS(new Point3D(point.X, point.Y, point.Z)).ToPoint3D();
    }
  }
}
