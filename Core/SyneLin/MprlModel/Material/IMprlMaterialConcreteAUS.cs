namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A concrete by the AUS code (Pa).
  /// </summary>
  public interface IMprlMaterialConcreteAUS : IMprlMaterial
  {
    double Fc { get; set; }
    double Fcm { get; set; }
    double EpsilonCp { get; set; }
  }
}
