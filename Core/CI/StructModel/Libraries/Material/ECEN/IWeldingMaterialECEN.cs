namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// A welding consumable by EN: with the correlation factor beta_w of the steel it welds (EN 1993-1-8 Table 4.1).
  /// </summary>
  public interface IWeldingMaterialECEN : IMaterial
  {
    double BetaW { get; }
  }
}
