namespace CI.Geometry3D
{
  /// <summary>
  /// Operations on the plane of a triangle.
  /// </summary>
  public static class GeomOperationTriangle3D
  {
    /// <summary>The point projected along the normal onto the plane through the three points.</summary>
    public static IPoint3D GetProjectPointToPlane(IPoint3D point, IPoint3D a, IPoint3D b, IPoint3D c)
    {
      Vector3D normal = (new Vector3D(b.X - a.X, b.Y - a.Y, b.Z - a.Z) * new Vector3D(c.X - a.X, c.Y - a.Y, c.Z - a.Z)).Normalize;
      double distance = ((point.X - a.X) * normal.DirectionX) + ((point.Y - a.Y) * normal.DirectionY) + ((point.Z - a.Z) * normal.DirectionZ);
      return new Point3D(point.X - (distance * normal.DirectionX), point.Y - (distance * normal.DirectionY), point.Z - (distance * normal.DirectionZ));
    }
  }
}
