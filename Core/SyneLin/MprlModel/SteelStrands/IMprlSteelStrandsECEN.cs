using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A prestressing steel by the ECEN code (m, m2, Pa).
  /// </summary>
  public interface IMprlSteelStrandsECEN : SyneLin.MprlModel.Material.IMprlMaterial
  {
    double Diameter { get; set; }
    double Area { get; set; }
    double Fm { get; set; }
    double Fp01 { get; set; }
    double Agt { get; set; }
    double Fr { get; set; }
    double Fpk { get; set; }
    double Fp01k { get; set; }
    double Epsuk { get; set; }
    bool CalculateDependentValues { get; set; }
    int NumberOfWires { get; set; }
    PrestressSteelType Type { get; set; }
    SurfaceCharacteristicType SurfaceCharacteristic { get; set; }
    ProductionType Production { get; set; }
    ReinfDiagramType DiagramType { get; set; }
    RelaxationTableECENType RelaxationTableType { get; set; }
    RelaxationClassType RelaxationClass { get; set; }
    IMprlRelaxationTable RelaxationTable { get; set; }
    MprlRelaxationUserECEN RelaxationUser { get; set; }
  }
}
