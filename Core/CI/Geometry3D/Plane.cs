namespace CI.Geometry3D
{
  /// <summary>
  /// A plane of a system's axes.
  /// </summary>
  public enum Plane
  {
    XY,
    XZ,
    YZ
  }
}
