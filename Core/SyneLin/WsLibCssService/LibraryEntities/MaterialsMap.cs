using System.Collections.Generic;
using CI.StructModel.Libraries.Material;

namespace SyneLin.WsLibCssService.LibraryEntities
{
  /// <summary>
  /// Keeps the repository's stored materials and the model's material container in step, over the
  /// library that the materials name.
  /// </summary>
  public class MaterialsMap : LibEntityMapBase<int, MaterialData, int, IMaterial>
  {
    public MaterialsMap(IWsLibEntityRepository repository, IDictionary<int, MaterialData> wsData, SyneLin.MPRL.IMprlManager mprlManager)
      : base(repository, wsData)
    {
      MprlManager = mprlManager;
    }

    public SyneLin.MPRL.IMprlManager MprlManager { get; }
  }
}
