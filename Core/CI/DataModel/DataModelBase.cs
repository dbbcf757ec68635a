using System;
using System.Collections.Generic;

namespace CI.DataModel
{
  /// <summary>
  /// The items a view shows, with the changes not yet told to its presenters. It holds an item
  /// once: adding an item it holds already does nothing.
  /// </summary>
  public class DataModelBase : IDataModel
  {
    private List<IModelItem> created = new List<IModelItem>();
    private List<IModelItem> updated = new List<IModelItem>();

    public event EventHandler DataModelUpdated;

    public event EventHandler DataModelCreated;

    public event EventHandler DataModelDeleted;

    public event EventHandler DataModelVisiblityChanged;

    public List<IModelItem> DataCollection { get; } = new List<IModelItem>();

    public List<IModelItem> DeletedDataList { get; } = new List<IModelItem>();

    /// <summary>The items added and not yet told to the presenters.</summary>
    public List<IModelItem> NewDataList => created;

    public void AddDataElement(IModelItem item)
    {
      if (DataCollection.Contains(item))
      {
        return;
      }
      DataCollection.Add(item);
      created.Add(item);
    }

    /// <summary>
    /// Takes the items out: an item not yet told to the presenters is forgotten, the others are
    /// told as deleted on Notify.
    /// </summary>
    public void RemoveDataElements(IEnumerable<IModelItem> items)
    {
      foreach (IModelItem item in new List<IModelItem>(items))
      {
        if (!DataCollection.Remove(item))
        {
          continue;
        }
        updated.Remove(item);
        if (!created.Remove(item))
        {
          DeletedDataList.Add(item);
        }
      }
    }

    /// <summary>Forgets every item and every change not yet told.</summary>
    public void ClearDataList()
    {
      DataCollection.Clear();
      DeletedDataList.Clear();
      created.Clear();
      updated.Clear();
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
