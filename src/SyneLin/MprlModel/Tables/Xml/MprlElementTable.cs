using System;
using System.Collections.ObjectModel;

namespace SyneLin.MprlModel.Tables.Xml
{
  /// <summary>
  /// Element table, keyed by the unique ID of the element
  /// </summary>
  public  class MprlElementTable : KeyedCollection<Guid, IMprlElement>
  {
    /// <summary>
    /// Keys come from UniqueElementId; adding two elements with the same ID throws, and the ID must
    /// not change while the element is in the collection.
    /// </summary>
    protected override Guid GetKeyForItem(IMprlElement item)
    {
      return item.UniqueElementId;
    }
  }
}
