using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
  /// <summary>
  /// A ray from its origin in its direction; Tmin and Tmax are where it enters and leaves a box
  /// it passes through (as multiples of the direction).
  /// </summary>
  public struct Ray
  {
    public double OriginX, OriginY, OriginZ;
    public double DirectionX, DirectionY, DirectionZ;
    public double Tmin;
    public double Tmax;

    public Ray(WM.Point3D origin, WM.Vector3D direction)
    {
      OriginX = origin.X;
      OriginY = origin.Y;
      OriginZ = origin.Z;
      DirectionX = direction.X;
      DirectionY = direction.Y;
      DirectionZ = direction.Z;
      Tmin = double.NegativeInfinity;
      Tmax = double.PositiveInfinity;
    }
  }
}
