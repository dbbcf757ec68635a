namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A structural steel by the HKG code (Pa).
  /// </summary>
  public interface IMprlMaterialSteelHKG : IMprlMaterial
  {
    double Us { get; set; }
    double Ys { get; set; }
    double GammaOVfu { get; set; }
    double GammaOVfy { get; set; }
    string MaterialStrengthList { get; set; }
  }
}
