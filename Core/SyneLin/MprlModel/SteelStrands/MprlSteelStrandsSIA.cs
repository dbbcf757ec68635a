using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.SIA;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A prestressing steel by the SIA code (m, m2, Pa).
  /// </summary>
  public class MprlSteelStrandsSIA : SyneLin.MprlModel.Material.MprlMaterialBase, IMprlSteelStrandsSIA
  {
    public MprlSteelStrandsSIA()
    {
      MaterialType = MaterialType.SteelStrands;
      CountryCode = CI.CountryCode.SIA;
    }

    public double Diameter { get; set; }
    public double Area { get; set; }
    public double Fpk { get; set; }
    public double Fp01k { get; set; }
    public double Epsuk { get; set; }
    public int NumberOfWires { get; set; }
    public PrestressSteelTypeSIA Type { get; set; }
    public SurfaceCharacteristicTypeSIA SurfaceCharacteristic { get; set; }
    public RelaxationTableSIAType RelaxationTableType { get; set; }
    public ReinfDiagramType DiagramType { get; set; }
  }
}
