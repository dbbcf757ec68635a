using System;
using System.Collections.Generic;

namespace CI.DataModel
{
  /// <summary>
  /// The items a view shows, with the changes not yet told to its presenters.
  /// </summary>
  public class DataModel : IDataModel
  {
    private List<IModelItem> created = new List<IModelItem>();
    private List<IModelItem> updated = new List<IModelItem>();

    public event EventHandler DataModelUpdated;

    public event EventHandler DataModelCreated;

    public event EventHandler DataModelDeleted;

    public event EventHandler DataModelVisiblityChanged;

    public List<IModelItem> DataCollection { get; } = new List<IModelItem>();

    public List<IModelItem> DeletedDataList { get; } = new List<IModelItem>();

    public void AddDataElement(IModelItem item)
    {
      DataCollection.Add(item);
      created.Add(item);
    }

    public void UpdateDataElement(IModelItem item)
    {
      if (!updated.Contains(item))
      {
        updated.Add(item);
      }
    }

    /// <summary>
    /// Tells the deleted, the added and the updated items, in that order, and forgets them.
    /// </summary>
    public void Notify()
    {
      if (DeletedDataList.Count > 0)
      {
        List<IModelItem> deleted = new List<IModelItem>(DeletedDataList);
        DeletedDataList.Clear();
        DataModelDeleted?.Invoke(deleted, EventArgs.Empty);
      }
      if (created.Count > 0)
      {
        List<IModelItem> items = created;
        created = new List<IModelItem>();
        DataModelCreated?.Invoke(items, EventArgs.Empty);
      }
      if (updated.Count > 0)
      {
        List<IModelItem> items = updated;
        updated = new List<IModelItem>();
        DataModelUpdated?.Invoke(items, EventArgs.Empty);
      }
    }
  }
}
