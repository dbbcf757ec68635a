using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A prestressing steel by the ECEN code (m, m2, Pa).
  /// </summary>
  public class MprlSteelStrandsECEN : SyneLin.MprlModel.Material.MprlMaterialBase, IMprlSteelStrandsECEN
  {
    public MprlSteelStrandsECEN()
    {
      MaterialType = MaterialType.SteelStrands;
      CountryCode = CI.CountryCode.ECEN;
    }

    public double Diameter { get; set; }
    public double Area { get; set; }
    public double Fm { get; set; }
    public double Fp01 { get; set; }
    public double Agt { get; set; }
    public double Fr { get; set; }
    public double Fpk { get; set; }
    public double Fp01k { get; set; }
    public double Epsuk { get; set; }
    public bool CalculateDependentValues { get; set; }
    public int NumberOfWires { get; set; }
    public PrestressSteelType Type { get; set; }
    public SurfaceCharacteristicType SurfaceCharacteristic { get; set; }
    public ProductionType Production { get; set; }
    public ReinfDiagramType DiagramType { get; set; }
    public RelaxationTableECENType RelaxationTableType { get; set; }
    public RelaxationClassType RelaxationClass { get; set; }
    public IMprlRelaxationTable RelaxationTable { get; set; }
    public MprlRelaxationUserECEN RelaxationUser { get; set; }
  }
}
