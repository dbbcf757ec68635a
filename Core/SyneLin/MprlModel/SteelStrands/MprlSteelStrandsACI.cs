using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.American;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A prestressing steel by the ACI code (m, m2, Pa).
  /// </summary>
  public class MprlSteelStrandsACI : SyneLin.MprlModel.Material.MprlMaterialBase, IMprlSteelStrandsACI
  {
    public MprlSteelStrandsACI()
    {
      MaterialType = MaterialType.SteelStrands;
      CountryCode = CI.CountryCode.ACI;
    }

    public double Diameter { get; set; }
    public double Area { get; set; }
    public double Fpy { get; set; }
    public double Fpu { get; set; }
    public double Epspu { get; set; }
    public int NumberOfWires { get; set; }
    public PrestressSteelTypeACI Type { get; set; }
    public ProductionType Production { get; set; }
    public ReinfDiagramType DiagramType { get; set; }
    public SurfaceCharacteristicTypeACI SurfaceCharacteristic { get; set; }
    public RelaxationTableTypeACI RelaxationTableType { get; set; }
    public IMprlRelaxationTable RelaxationTable { get; set; }
    public MprlRelaxationUserACI RelaxationUser { get; set; }
  }
}
