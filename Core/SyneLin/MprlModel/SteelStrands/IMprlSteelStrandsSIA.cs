using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.SIA;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A prestressing steel by the SIA code (m, m2, Pa).
  /// </summary>
  public interface IMprlSteelStrandsSIA : SyneLin.MprlModel.Material.IMprlMaterial
  {
    double Diameter { get; set; }
    double Area { get; set; }
    double Fpk { get; set; }
    double Fp01k { get; set; }
    double Epsuk { get; set; }
    int NumberOfWires { get; set; }
    PrestressSteelTypeSIA Type { get; set; }
    SurfaceCharacteristicTypeSIA SurfaceCharacteristic { get; set; }
    RelaxationTableSIAType RelaxationTableType { get; set; }
    ReinfDiagramType DiagramType { get; set; }
  }
}
