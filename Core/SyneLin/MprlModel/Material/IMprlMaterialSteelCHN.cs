namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A structural steel by the CHN code (Pa).
  /// </summary>
  public interface IMprlMaterialSteelCHN : IMprlMaterial
  {
    double fu { get; set; }
    double fy { get; set; }
    double f { get; set; }
    double PhiOMFy { get; set; }
    double PhiOMFu { get; set; }
    string MaterialStrengthList { get; set; }
  }
}
