namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A system's axis.
  /// </summary>
  public class LcsAxis
  {
    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }
  }
}
