namespace CI.Geometry3D
{
  /// <summary>
  /// A local coordinate system given by the vectors of its axes (no origin).
  /// </summary>
  public class CoordSystemByVector : ICoordSystemByVector
  {
    public CoordSystemByVector()
    {
    }

    public CoordSystemByVector(Vector3D axisX, Vector3D axisY, Vector3D axisZ)
    {
      AxisX = axisX;
      AxisY = axisY;
      AxisZ = axisZ;
    }

    public Vector3D AxisX { get; set; } = new Vector3D(1, 0, 0);

    public Vector3D AxisY { get; set; } = new Vector3D(0, 1, 0);

    public Vector3D AxisZ { get; set; } = new Vector3D(0, 0, 1);
  }
}
