using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;
using CI.StructModel.Libraries.Material.SIA;

namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A reinforcement steel by the SIA code (Pa).
  /// </summary>
  public interface IMprlMaterialReinforcementSIA : IMprlMaterial
  {
    double Fsk { get; set; }
    double CoeffFtkByFsk { get; set; }
    double Epsuk { get; set; }
    double Epsud { get; set; }
    double Ftk { get; set; }
    ReinfClassSIA Class { get; set; }
    ReinfTypeSIA Type { get; set; }
    ReinfFabricationSIA Fabrication { get; set; }
    ReinfDiagramType DiagramType { get; set; }
    ReinfBarSurface BarSurface { get; set; }
  }
}
