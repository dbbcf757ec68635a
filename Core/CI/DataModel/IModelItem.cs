using System;

namespace CI.DataModel
{
  /// <summary>
  /// An item of the structural data model, known in its container by its Id.
  /// </summary>
  public interface IModelItem
  {
    int Id { get; set; }

    string Name { get; set; }

    /// <summary>
    /// The container the item is kept in: an Id is unique only within it (none, for an item kept
    /// in no container).
    /// </summary>
    Guid ContainerID => Guid.Empty;

    /// <summary>
    /// Tells the item's container that the item changed (items whose container keeps no record of
    /// changes do nothing).
    /// </summary>
    void Modify()
    {
    }

    /// <summary>Tells the item's observers that all its values may have changed; the model's items have none.</summary>
    void NotifyAllChanges()
    {
    }
  }
}
