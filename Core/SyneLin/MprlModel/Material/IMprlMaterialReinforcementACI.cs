namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A reinforcement steel by the ACI code (Pa).
  /// </summary>
  public interface IMprlMaterialReinforcementACI : IMprlMaterial
  {
    double Fy { get; set; }
    double Fu { get; set; }
    double Epssu { get; set; }
  }
}
