namespace CI.Geometry2D
{
  /// <summary>
  /// How coordinates go to the clipper: kept to the given decimals and scaled to integers.
  /// </summary>
  public class OffsetData
  {
    public OffsetData(double decimals, double scale, bool log)
    {
      Decimals = decimals;
      Scale = scale;
      Log = log;
    }

    public double Decimals { get; }

    public double Scale { get; }

    public bool Log { get; }
  }
}
