using CI.DataModel;

namespace CI.DataStorage
{
  /// <summary>
  /// Gives the container storage that a model's containers are kept in.
  /// </summary>
  public interface IContainerStorageProvider
  {
    IContainerStorage ContainerStorage { get; }
  }
}
