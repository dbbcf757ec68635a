using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.American;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A prestressing steel by the ACI code (m, m2, Pa).
  /// </summary>
  public interface IMprlSteelStrandsACI : SyneLin.MprlModel.Material.IMprlMaterial
  {
    double Diameter { get; set; }
    double Area { get; set; }
    double Fpy { get; set; }
    double Fpu { get; set; }
    double Epspu { get; set; }
    int NumberOfWires { get; set; }
    PrestressSteelTypeACI Type { get; set; }
    ProductionType Production { get; set; }
    ReinfDiagramType DiagramType { get; set; }
    SurfaceCharacteristicTypeACI SurfaceCharacteristic { get; set; }
    RelaxationTableTypeACI RelaxationTableType { get; set; }
    IMprlRelaxationTable RelaxationTable { get; set; }
    MprlRelaxationUserACI RelaxationUser { get; set; }
  }
}
