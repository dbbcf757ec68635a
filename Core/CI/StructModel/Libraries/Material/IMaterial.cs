using CI.DataModel;

namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// A material of the model.
  /// </summary>
  public interface IMaterial : IModelItem
  {
    /// <summary>The kind of the material, as the interface it implements gives it.</summary>
    SyneLin.WsLibCssService.MaterialType MaterialType => this is IMatSteel ? SyneLin.WsLibCssService.MaterialType.Steel
      : this is IMatConcrete ? SyneLin.WsLibCssService.MaterialType.eCONCRETE
      : this is IWeldingMaterial ? SyneLin.WsLibCssService.MaterialType.eWELD : SyneLin.WsLibCssService.MaterialType.GENERAL;

    string GetName() => Name;
  }
}
