namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A concrete by the RUS code (Pa).
  /// </summary>
  public interface IMprlMaterialConcreteRUS : IMprlMaterial
  {
    double Fck { get; set; }
  }
}
