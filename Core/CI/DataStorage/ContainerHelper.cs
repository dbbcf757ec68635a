using System.Collections.Generic;
using System.Linq;
using CI.DataModel;

namespace CI.DataStorage
{
  /// <summary>
  /// Copies between the containers of two storages.
  /// </summary>
  public static class ContainerHelper
  {
    /// <summary>
    /// Starts the container's record of changed items, when none is kept yet.
    /// </summary>
    public static void EnsureChangedObjectData(IContainer container)
    {
      container.ChangedObjectData ??= new HashSet<int>();
    }

    /// <summary>
    /// Makes the target hold the source's items under their Ids, and nothing else.
    /// </summary>
    public static void CloneContainer(IContainer target, IContainer source)
    {
      List<KeyValuePair<int, object>> entries = source.GetEntries().ToList();
      target.Clear();
      foreach (KeyValuePair<int, object> entry in entries)
      {
        target.AddWithId(entry.Value is ICopyable copyable ? copyable.GetShallowCopy() : entry.Value, entry.Key);
      }
    }
  }
}
