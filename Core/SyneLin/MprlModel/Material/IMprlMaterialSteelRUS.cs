namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A structural steel by the RUS code (Pa).
  /// </summary>
  public interface IMprlMaterialSteelRUS : IMprlMaterial
  {
    double Run { get; set; }
    double Ryn { get; set; }
    double GammaM { get; set; }
    double GammaOVfu { get; set; }
    double GammaOVfy { get; set; }
    string MaterialStrengthList { get; set; }
  }
}
