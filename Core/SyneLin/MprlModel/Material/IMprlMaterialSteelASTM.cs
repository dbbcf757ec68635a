namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A structural steel by the ASTM code (Pa).
  /// </summary>
  public interface IMprlMaterialSteelASTM : IMprlMaterial
  {
    double fu { get; set; }
    double fy { get; set; }
    double Ry { get; set; }
    double Rt { get; set; }
  }
}
