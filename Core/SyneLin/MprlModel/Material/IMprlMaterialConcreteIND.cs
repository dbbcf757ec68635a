namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A concrete by the IND code (Pa).
  /// </summary>
  public interface IMprlMaterialConcreteIND : IMprlMaterial
  {
    double Fck { get; set; }
    double Ecm { get; set; }
    double Epsc2 { get; set; }
    double Epscu2 { get; set; }
  }
}
