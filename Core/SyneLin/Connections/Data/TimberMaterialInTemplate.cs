namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A timber material of a template's source.
  /// </summary>
  public class TimberMaterialInTemplate
  {
    public int MaterialId { get; set; }

    public string Name { get; set; }

    public string MaterialType { get; set; }

    public string Grade { get; set; }

    public int Id => MaterialId;
  }
}
