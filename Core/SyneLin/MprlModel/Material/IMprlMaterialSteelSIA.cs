namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A structural steel by the SIA code (Pa).
  /// </summary>
  public interface IMprlMaterialSteelSIA : IMprlMaterial
  {
    double fu { get; set; }
    double fy { get; set; }
    double fu40 { get; set; }
    double fy40 { get; set; }
  }
}
