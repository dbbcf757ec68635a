using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;
using CI.StructModel.Libraries.Material.SIA;

namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A reinforcement steel by the ECEN code (Pa).
  /// </summary>
  public interface IMprlMaterialReinforcementECEN : IMprlMaterial
  {
    double Fyk { get; set; }
    double CoeffFtkByFyk { get; set; }
    double Epsuk { get; set; }
    double Ftk { get; set; }
    ReinfClass Class { get; set; }
    ReinfType Type { get; set; }
    ReinfFabrication Fabrication { get; set; }
    ReinfDiagramType DiagramType { get; set; }
    ReinfBarSurface BarSurface { get; set; }
  }
}
