namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A concrete material of a template's source.
  /// </summary>
  public class ConcreteMaterialInTemplate
  {
    public int ConcreteId { get; set; }

    public string MaterialName { get; set; }

    public string MaterialType { get; set; }

    public string Name => MaterialName;

    public int Id => ConcreteId;
  }
}
