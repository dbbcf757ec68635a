namespace SyneLin.MprlModel.Material.Reinforcement
{
  /// <summary>
  /// A reinforcement steel by the GFRP code (Pa).
  /// </summary>
  public class MprlMaterialReinforcementGFRP : MprlMaterialBase, IMprlMaterialReinforcementGFRP
  {
    public MprlMaterialReinforcementGFRP()
    {
      MaterialType = MaterialType.Reinforcement;
      CountryCode = CI.CountryCode.GFRP;
    }

    public double Ffk0 { get; set; }
    public double Ffk { get; set; }
    public double EpsufULS { get; set; }
  }
}
