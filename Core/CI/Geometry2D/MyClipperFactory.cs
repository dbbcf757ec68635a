namespace CI.Geometry2D
{
  /// <summary>
  /// Makes clippers.
  /// </summary>
  public static class MyClipperFactory
  {
    public static ClipperController Create(double decimals, double scale, bool log) => new ClipperController(decimals, scale, log);
  }
}
