using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;
using CI.StructModel.Libraries.Material.SIA;

namespace SyneLin.MprlModel.Material.Reinforcement
{
  /// <summary>
  /// A reinforcement steel by the SIA code (Pa).
  /// </summary>
  public class MprlMaterialReinforcementSIA : MprlMaterialBase, IMprlMaterialReinforcementSIA
  {
    public MprlMaterialReinforcementSIA()
    {
      MaterialType = MaterialType.Reinforcement;
      CountryCode = CI.CountryCode.SIA;
    }

    public double Fsk { get; set; }
    public double CoeffFtkByFsk { get; set; }
    public double Epsuk { get; set; }
    public double Epsud { get; set; }
    public double Ftk { get; set; }
    public ReinfClassSIA Class { get; set; }
    public ReinfTypeSIA Type { get; set; }
    public ReinfFabricationSIA Fabrication { get; set; }
    public ReinfDiagramType DiagramType { get; set; }
    public ReinfBarSurface BarSurface { get; set; }
  }
}
