namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A system's origin.
  /// </summary>
  public class LcsOrigin
  {
    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }
  }
}
