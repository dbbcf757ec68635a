using SyneLin.MprlModel.Material.CHN;

namespace CI.StructModel.Libraries.Material.CHN
{
  /// <summary>
  /// A welding consumable by GB 50017: how the welds made with it are loaded.
  /// </summary>
  public interface IWeldingMaterialCHN : IWeldingMaterial
  {
    WeldLoadTypeCHN Loading { get; }
  }
}
