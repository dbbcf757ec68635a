namespace CI.Geometry3D
{
  /// <summary>
  /// The axes of the 3D coordinate system.
  /// </summary>
  public enum Axis
  {
    X,
    Y,
    Z
  }
}
