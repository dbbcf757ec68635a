namespace SyneLin.MprlModel.Material.Reinforcement
{
  /// <summary>
  /// A reinforcement steel by the ACI code (Pa).
  /// </summary>
  public class MprlMaterialReinforcementACI : MprlMaterialBase, IMprlMaterialReinforcementACI
  {
    public MprlMaterialReinforcementACI()
    {
      MaterialType = MaterialType.Reinforcement;
      CountryCode = CI.CountryCode.ACI;
    }

    public double Fy { get; set; }
    public double Fu { get; set; }
    public double Epssu { get; set; }
  }
}
