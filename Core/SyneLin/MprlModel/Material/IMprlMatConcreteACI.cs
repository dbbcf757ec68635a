namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A concrete by the ACI code (Pa).
  /// </summary>
  public interface IMprlMatConcreteACI : IMprlMaterial
  {
    double Fc { get; set; }
    double Eps_0 { get; set; }
  }
}
