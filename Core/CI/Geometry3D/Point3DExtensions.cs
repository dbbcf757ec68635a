namespace CI.Geometry3D
{
  /// <summary>
  /// Points moved between a system and the global one.
  /// </summary>
  public static class Point3DExtensions
  {
    /// <summary>The point given in the system, in global coordinates.</summary>
    public static IPoint3D TransformByMatrix(IMatrix44 matrix, IPoint3D point) => matrix.TransformToGCS(point);

    /// <summary>The global point in the system.</summary>
    public static IPoint3D TransformByInverseMatrix(IMatrix44 matrix, IPoint3D point) => matrix.TransformToLCS(point);
  }
}
