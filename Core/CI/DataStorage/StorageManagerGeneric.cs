using CI.DataModel;
using SyneLin.MprlModel.StorageManager;

namespace CI.DataStorage
{
  /// <summary>
  /// The storage that containers made with no storage of their own are kept in, opened once.
  /// </summary>
  public static class StorageManagerGeneric
  {
    public static IContainerStorageProvider MainStorageProvider { get; private set; }

    public static StorageType MainStorageType { get; private set; }

    /// <summary>
    /// Opens the main storage of that kind over the given container storage (a new, empty one when null).
    /// </summary>
    public static void Init(StorageType storageType, IContainerStorage containerStorage)
    {
      MainStorageType = storageType;
      MainStorageProvider = new ContainerStorageProvider(containerStorage ?? new ContainerStorage());
    }
  }
}
