using CI.DataModel;

namespace CI.StructModel.Libraries.Material.AUS
{
  /// <summary>
  /// Makes the Australian (AS) code's materials: the library's grades, with the values their library
  /// elements give (MprlToolsForMaterial2), kept in the storage where there is one.
  /// </summary>
  public class MaterialFactoryAUS : MaterialFactory
  {
    public MaterialFactoryAUS(IContainerStorage storage, SyneLin.MPRL.IMprlManager mprlManager)
      : base(storage, mprlManager)
    {
    }
  }
}
