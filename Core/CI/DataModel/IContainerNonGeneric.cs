using System.Collections;
using System.Collections.Generic;

namespace CI.DataModel
{
  /// <summary>
  /// The items of one kind in a model, as helpers that copy containers see them: by Id, whatever
  /// their kind, with the Ids of the items changed since the record of changes was started.
  /// </summary>
  public interface IContainer : IEnumerable
  {
    int Count { get; }

    /// <summary>The Ids of the items added or replaced since the record was started; null when no record is kept.</summary>
    HashSet<int> ChangedObjectData { get; set; }

    IEnumerable<KeyValuePair<int, object>> GetEntries();

    /// <summary>Adds the item under that Id, replacing the one there.</summary>
    void AddWithId(object item, int id);

    void Clear();
  }
}
