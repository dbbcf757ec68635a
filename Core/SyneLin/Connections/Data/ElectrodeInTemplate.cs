namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A weld electrode of a template's source.
  /// </summary>
  public class ElectrodeInTemplate
  {
    public string ElectrodeSteelGradeId { get; set; }

    public string SteelGrade { get; set; }

    public string MaterialType { get; set; }

    public string Name => SteelGrade;

    public string Id => ElectrodeSteelGradeId;
  }
}
