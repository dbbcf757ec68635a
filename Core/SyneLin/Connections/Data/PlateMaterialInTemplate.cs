namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A plate material of a template's source.
  /// </summary>
  public class PlateMaterialInTemplate
  {
    public string PlateSteelGradeId { get; set; }

    public string SteelGrade { get; set; }

    public string MaterialName { get; set; }
  }
}
