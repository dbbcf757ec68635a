using CI.MPRL.MprlModel_v2.Material.AUS;
using CI.StructModel.Libraries.Material.AUS;

namespace SyneLin.MprlModel.Material.Reinforcement
{
  /// <summary>
  /// A reinforcement steel by the AUS code (Pa).
  /// </summary>
  public class MprlMaterialReinforcementAUS : MprlMaterialBase, IMprlMaterialReinforcementAUS
  {
    public MprlMaterialReinforcementAUS()
    {
      MaterialType = MaterialType.Reinforcement;
      CountryCode = CI.CountryCode.AUS;
    }

    public double Fsy { get; set; }
    public double Fsu { get; set; }
    public double EpsilonSu { get; set; }
    public DuctilityClassTypeAUS DuctilityClass { get; set; }
  }
}
