namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A system: its origin and axes.
  /// </summary>
  public class Lcs
  {
    public LcsOrigin Position { get; set; }

    public LcsAxis XAxis { get; set; }

    public LcsAxis YAxis { get; set; }

    public LcsAxis ZAxis { get; set; }
  }
}
