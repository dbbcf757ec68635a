namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A concrete by the CHN code (Pa).
  /// </summary>
  public interface IMprlMaterialConcreteCHN : IMprlMaterial
  {
    double Fc { get; set; }
    double Ft { get; set; }
  }
}
