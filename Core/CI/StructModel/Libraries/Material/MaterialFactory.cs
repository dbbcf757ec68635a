using CI.DataModel;

namespace CI.StructModel.Libraries.Material
{
  public class MaterialFactory : IMaterialFactory
  {
    private readonly ContainerStorage storage;

    public MaterialFactory(ContainerStorage storage)
    {
      this.storage = storage;
    }

    public IMaterial CreateMatSteel(int id)
    {
      return storage.Add<IMaterial>(new MatSteel { Id = id });
    }
  }
}
