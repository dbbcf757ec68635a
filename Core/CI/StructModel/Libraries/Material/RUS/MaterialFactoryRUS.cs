using CI.DataModel;

namespace CI.StructModel.Libraries.Material.RUS
{
  /// <summary>
  /// Makes the Russian (SP) code's materials: the library's grades, with the values their library
  /// elements give (MprlToolsForMaterial2), kept in the storage where there is one.
  /// </summary>
  public class MaterialFactoryRUS : MaterialFactory
  {
    public MaterialFactoryRUS(IContainerStorage storage, SyneLin.MPRL.IMprlManager mprlManager)
      : base(storage, mprlManager)
    {
    }
  }
}
