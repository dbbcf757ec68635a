namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A concrete by the HKG code (Pa).
  /// </summary>
  public interface IMprlMaterialConcreteHKG : IMprlMaterial
  {
    double Fcu { get; set; }
    double Epscu2 { get; set; }
  }
}
