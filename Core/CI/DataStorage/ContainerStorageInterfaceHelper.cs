using CI.DataModel;

namespace CI.DataStorage
{
  /// <summary>
  /// Ends the changes of a container storage.
  /// </summary>
  public static class ContainerStorageInterfaceHelper
  {
    /// <summary>
    /// Stores each changed item of the storage's containers (OnStore clears its mark) and ends the
    /// containers' records of changes.
    /// </summary>
    public static void Commit(IContainerStorage storage)
    {
      foreach (object value in storage.Containers.Values)
      {
        if (value is IContainer container)
        {
          foreach (var entry in container.GetEntries())
          {
            if (entry.Value is PersistentBase item && item.IsModified)
            {
              item.OnStore();
            }
          }
          container.ChangedObjectData = null;
        }
      }
    }
  }
}
