namespace CI.Geometry3D
{
  /// <summary>
  /// A local coordinate system given by the vectors of its axes (no origin).
  /// </summary>
  public class CoordSystemByVector : Matrix44, ICoordSystemByVector
  {
    public CoordSystemByVector()
    {
    }

    public CoordSystemByVector(Vector3D axisX, Vector3D axisY, Vector3D axisZ)
      : base(new Point3D(0, 0, 0), axisX, axisY, axisZ)
    {
    }
  }
}
