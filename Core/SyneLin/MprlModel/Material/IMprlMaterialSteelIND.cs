namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A structural steel by the IND code (Pa).
  /// </summary>
  public interface IMprlMaterialSteelIND : IMprlMaterial
  {
    double fu { get; set; }
    double fy { get; set; }
    double GammaOVfu { get; set; }
    double GammaOVfy { get; set; }
    string MaterialStrengthList { get; set; }
  }
}
