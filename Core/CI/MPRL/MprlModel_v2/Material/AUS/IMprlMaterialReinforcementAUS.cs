using CI.StructModel.Libraries.Material.AUS;

namespace CI.MPRL.MprlModel_v2.Material.AUS
{
  /// <summary>
  /// A reinforcement steel by the AUS code (Pa).
  /// </summary>
  public interface IMprlMaterialReinforcementAUS : SyneLin.MprlModel.Material.IMprlMaterial
  {
    double Fsy { get; set; }
    double Fsu { get; set; }
    double EpsilonSu { get; set; }
    DuctilityClassTypeAUS DuctilityClass { get; set; }
  }
}
