namespace SyneLin.MprlModel.Material.ECEN
{
  /// <summary>
  /// A weld material by the ECEN code (Pa).
  /// </summary>
  public interface IMprlWeldingMaterialECEN : IMprlWeldingMaterial
  {
    bool UseBetaWMod { get; set; }
    double BetaW { get; set; }
    double BetaWMod { get; set; }
  }
}
