using CI.Geometry3D;

namespace StructuralModelTools
{
  /// <summary>
  /// Systems made from directions.
  /// </summary>
  public static class DirectionUtils
  {
    /// <summary>A system at the global origin with x along the first vector and y in the plane of the two.</summary>
    public static Matrix44 CoordinateSystemFromXY(Vector3D axisX, Vector3D axisY)
    {
      Vector3D x = axisX.Normalize;
      Vector3D z = (x * axisY).Normalize;
      return new Matrix44(new Point3D(0, 0, 0), x, z * x, z);
    }

    /// <summary>The system of the two vectors with its x axis along the third.</summary>
    public static Matrix44 CoordinateSystemFromXY(Vector3D axisX, Vector3D axisY, Vector3D keptAxisX)
    {
      Vector3D z = (axisX.Normalize * axisY).Normalize;
      Vector3D x = keptAxisX.Normalize;
      return new Matrix44(new Point3D(0, 0, 0), x, z * x, z);
    }
  }
}
