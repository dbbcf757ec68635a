using CI.DataModel;

namespace CI.StructModel.Libraries.Material.CHN
{
  /// <summary>
  /// Makes the Chinese (GB) code's materials: the library's grades, with the values their library
  /// elements give (MprlToolsForMaterial2), kept in the storage where there is one.
  /// </summary>
  public class MaterialFactoryCHN : MaterialFactory
  {
    public MaterialFactoryCHN(IContainerStorage storage, SyneLin.MPRL.IMprlManager mprlManager)
      : base(storage, mprlManager)
    {
    }
  }
}
