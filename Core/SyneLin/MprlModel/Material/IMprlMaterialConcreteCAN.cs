namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A concrete by the CAN code (Pa).
  /// </summary>
  public interface IMprlMaterialConcreteCAN : IMprlMaterial
  {
    double Fc { get; set; }
  }
}
