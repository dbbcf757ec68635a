using CI.StructModel.Libraries.Material.AUS;
using SyneLin.MprlModel.SteelStrands;

namespace CI.MPRL.MprlModel_v2.Material.AUS
{
  /// <summary>
  /// A prestressing steel by AS 3600 (m, m2, Pa).
  /// </summary>
  public interface IMprlPrestressingAUS : SyneLin.MprlModel.Material.IMprlMaterial
  {
    double Diameter { get; set; }
    double Area { get; set; }
    double Fpy { get; set; }
    double Fpb { get; set; }
    double EpsilonPb { get; set; }
    double Rho1000 { get; set; }
    PrestressingReinforcementTypeAUS Type { get; set; }
    ProductionTypeAUS Production { get; set; }
    RelaxationClassTypeAUS RelaxationClass { get; set; }
    RelaxationTableTypeAUS RelaxationTableType { get; set; }
    IMprlRelaxationTable RelaxationTable { get; set; }
    MprlRelaxationUserAUS RelaxationUser { get; set; }
  }
}
