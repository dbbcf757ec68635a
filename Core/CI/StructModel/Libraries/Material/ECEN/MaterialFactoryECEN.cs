using CI.DataModel;

namespace CI.StructModel.Libraries.Material.ECEN
{
  /// <summary>
  /// Makes EN steels (the grades MaterialFactory gives by name).
  /// </summary>
  public class MaterialFactoryECEN : MaterialFactory
  {
    public MaterialFactoryECEN(IContainerStorage storage, SyneLin.MPRL.IMprlManager mprlManager)
      : base(storage, mprlManager)
    {
    }
  }
}
