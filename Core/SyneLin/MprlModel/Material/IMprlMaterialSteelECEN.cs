namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A structural steel by the ECEN code (Pa).
  /// </summary>
  public interface IMprlMaterialSteelECEN : IMprlMaterial
  {
    double fu { get; set; }
    double fy { get; set; }
    double fu40 { get; set; }
    double fy40 { get; set; }
    double GammaOVfu { get; set; }
    double GammaOVfy { get; set; }
    string MaterialStrengthList { get; set; }
  }
}
