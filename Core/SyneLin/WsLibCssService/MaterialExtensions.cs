using CI.StructModel.Libraries.Material;

namespace SyneLin.WsLibCssService
{
  /// <summary>
  /// The kind of a model material.
  /// </summary>
  public static class MaterialExtensions
  {
    /// <summary>
    /// Steel, concrete, weld or timber; any other material (or none) is GENERAL.
    /// </summary>
    public static MaterialType GetMaterialType(this IMaterial material) => material switch
    {
      IMatSteel => MaterialType.SteelMetal,
      IMatConcrete => MaterialType.FinalConcrete,
      IWeldingMaterial => MaterialType.WeldJoined,
      IMatTimber => MaterialType.Wood,
      _ => MaterialType.GENERAL,
    };
  }
}
