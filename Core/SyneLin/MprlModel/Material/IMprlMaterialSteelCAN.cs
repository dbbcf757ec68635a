namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A structural steel by the CAN code (Pa).
  /// </summary>
  public interface IMprlMaterialSteelCAN : IMprlMaterial
  {
    double fu { get; set; }
    double fy { get; set; }
    double Ry { get; set; }
    double Rt { get; set; }
  }
}
