using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;
using CI.StructModel.Libraries.Material.SIA;

namespace SyneLin.MprlModel.Material.Reinforcement
{
  /// <summary>
  /// A reinforcement steel by the ECEN code (Pa).
  /// </summary>
  public class MprlMaterialReinforcementECEN : MprlMaterialBase, IMprlMaterialReinforcementECEN
  {
    public MprlMaterialReinforcementECEN()
    {
      MaterialType = MaterialType.Reinforcement;
      CountryCode = CI.CountryCode.ECEN;
    }

    public double Fyk { get; set; }
    public double CoeffFtkByFyk { get; set; }
    public double Epsuk { get; set; }
    public double Ftk { get; set; }
    public ReinfClass Class { get; set; }
    public ReinfType Type { get; set; }
    public ReinfFabrication Fabrication { get; set; }
    public ReinfDiagramType DiagramType { get; set; }
    public ReinfBarSurface BarSurface { get; set; }
  }
}
