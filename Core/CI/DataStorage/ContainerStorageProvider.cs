using CI.DataModel;

namespace CI.DataStorage
{
  public class ContainerStorageProvider : IContainerStorageProvider
  {
    public ContainerStorageProvider(IContainerStorage containerStorage)
    {
      ContainerStorage = containerStorage;
    }

    public IContainerStorage ContainerStorage { get; }
  }
}
