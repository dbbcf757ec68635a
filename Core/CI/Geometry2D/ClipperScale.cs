namespace CI.Geometry2D
{
  /// <summary>
  /// How coordinates go to the clipper: kept to the given decimals and scaled to integers.
  /// </summary>
  public class ClipperScale : OffsetData
  {
    public ClipperScale(double decimals, double scale, bool log)
      : base(decimals, scale, log)
    {
    }
  }
}
