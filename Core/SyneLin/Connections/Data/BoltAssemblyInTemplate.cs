namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A special bolt assembly of a template's source, by its group.
  /// </summary>
  public class BoltAssemblyInTemplate
  {
    public int GroupIndex { get; set; }

    public int Id { get; set; }

    public double Diameter { get; set; }

    public double Fy { get; set; }

    /// <summary>The assembly's name: its size, then its grade ("M16 8.8").</summary>
    public string Name { get; set; }
  }
}
