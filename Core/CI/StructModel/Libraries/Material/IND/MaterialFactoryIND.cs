using CI.DataModel;

namespace CI.StructModel.Libraries.Material.IND
{
  /// <summary>
  /// Makes the Indian (IS) code's materials: the library's grades, with the values their library
  /// elements give (MprlToolsForMaterial2), kept in the storage where there is one.
  /// </summary>
  public class MaterialFactoryIND : MaterialFactory
  {
    public MaterialFactoryIND(IContainerStorage storage, SyneLin.MPRL.IMprlManager mprlManager)
      : base(storage, mprlManager)
    {
    }
  }
}
