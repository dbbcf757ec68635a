using CI.DataModel;

namespace CI.StructModel.Libraries.Material.HKG
{
  /// <summary>
  /// Makes the Hong Kong code's materials: the library's grades, with the values their library
  /// elements give (MprlToolsForMaterial2), kept in the storage where there is one.
  /// </summary>
  public class MaterialFactoryHKG : MaterialFactory
  {
    public MaterialFactoryHKG(IContainerStorage storage, SyneLin.MPRL.IMprlManager mprlManager)
      : base(storage, mprlManager)
    {
    }
  }
}
