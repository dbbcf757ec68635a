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

    /// <summary>The grade's yield strength; 0 where the template does not give it.</summary>
    public double YieldStrength { get; set; }

    public string Name => SteelGrade;

    public string Id => PlateSteelGradeId;
  }
}
