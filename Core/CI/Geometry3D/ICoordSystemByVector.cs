namespace CI.Geometry3D
{
  /// <summary>
  /// A local coordinate system given by the vectors of its axes.
  /// </summary>
  public interface ICoordSystemByVector
  {
  }
}
