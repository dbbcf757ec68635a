namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A structural steel by the AUS code (Pa).
  /// </summary>
  public interface IMprlMaterialSteelAUS : IMprlMaterial
  {
    double fu { get; set; }
    double fy { get; set; }
    double PhiOMFy { get; set; }
    double PhiOMFu { get; set; }
    string MaterialStrengthList { get; set; }
  }
}
