using CI.DataModel;

namespace CI.StructModel.Libraries.Material.Canadian
{
  /// <summary>
  /// Makes the Canadian (CSA) code's materials: the library's grades, with the values their library
  /// elements give (MprlToolsForMaterial2), kept in the storage where there is one.
  /// </summary>
  public class MaterialFactoryCAN : MaterialFactory
  {
    public MaterialFactoryCAN(IContainerStorage storage, SyneLin.MPRL.IMprlManager mprlManager)
      : base(storage, mprlManager)
    {
    }
  }
}
