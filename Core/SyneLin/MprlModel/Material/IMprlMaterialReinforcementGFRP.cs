namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A reinforcement steel by the GFRP code (Pa).
  /// </summary>
  public interface IMprlMaterialReinforcementGFRP : IMprlMaterial
  {
    double Ffk0 { get; set; }
    double Ffk { get; set; }
    double EpsufULS { get; set; }
  }
}
