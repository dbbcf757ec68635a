namespace CI.Geometry3D
{
  /// <summary>
  /// A vector in 3D space, given by its components.
  /// </summary>
  public class Vector3D
  {
    public Vector3D(double x, double y, double z)
    {
      DirectionX = x;
      DirectionY = y;
      DirectionZ = z;
    }

    public double DirectionX { get; set; }
    public double DirectionY { get; set; }
    public double DirectionZ { get; set; }
  }
}
