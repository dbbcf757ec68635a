using SyneLin.MprlModel.StorageManager;

namespace SyneLin.MprlModel
{
  public static class MprlStorage
  {
    /// <summary>
    /// The library storage of the kind the library's settings name (as the library manager opens it).
    /// </summary>
    public static IStorage CreateDefaultStorage()
    {
      return StorageFactory.Instance.GetStorage(SyneLin.MprlManager.Properties.Settings.Default.MprlStorageType, null, null);
    }
  }
}
