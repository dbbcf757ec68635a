using CI.StructModel.Libraries.Material.AUS;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A prestressing steel by AS 3600 (m, m2, Pa).
  /// </summary>
  public class MprlMaterialPrestressingAUS : SyneLin.MprlModel.Material.MprlMaterialBase, CI.MPRL.MprlModel_v2.Material.AUS.IMprlPrestressingAUS
  {
    public MprlMaterialPrestressingAUS()
    {
      MaterialType = MaterialType.SteelStrands;
      CountryCode = CI.CountryCode.AUS;
    }

    public double Diameter { get; set; }
    public double Area { get; set; }
    public double Fpy { get; set; }
    public double Fpb { get; set; }
    public double EpsilonPb { get; set; }
    public double Rho1000 { get; set; }
    public PrestressingReinforcementTypeAUS Type { get; set; }
    public ProductionTypeAUS Production { get; set; }
    public RelaxationClassTypeAUS RelaxationClass { get; set; }
    public RelaxationTableTypeAUS RelaxationTableType { get; set; }
    public IMprlRelaxationTable RelaxationTable { get; set; }
    public MprlRelaxationUserAUS RelaxationUser { get; set; }
  }
}
