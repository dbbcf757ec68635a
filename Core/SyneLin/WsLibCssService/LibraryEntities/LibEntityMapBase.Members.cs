using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using CI.DataModel;

namespace SyneLin.WsLibCssService.LibraryEntities
{
  /// <summary>
  /// Members of the map base that the repository and the maps use and its file lacks: the two sides
  /// under the names the repository gives them, loading the stored entries, taking a container's
  /// items, and an import: while it lasts, the stored side's changes are recorded (the changes field)
  /// instead of being handed to the model, which takes them at its end.
  /// </summary>
  public partial class LibEntityMapBase<WK, WV, SK, SV>
  {
    private HashSet<int> changesField;

    /// <summary>The model's container of the items.</summary>
    public Container<SV> Container => containerSm;

    /// <summary>The stored entries by Id.</summary>
    public IDictionary<int, WV> Data => wsEntities;

    public string ContainerName => typeof(SV).Name;

    /// <summary>
    /// Replaces the stored entries by those read from a file; the model's items follow them.
    /// </summary>
    public void OnLoadPersistentData(IDictionary<int, WV> persistentData)
    {
      List<KeyValuePair<int, WV>> entries = persistentData.ToList();
      wsEntities.Clear();
      foreach (KeyValuePair<int, WV> entry in entries)
      {
        wsEntities.Add(entry.Key, entry.Value);
      }
    }

    /// <summary>
    /// Takes the items of another container under their Ids: all of them, or only those its record
    /// of changes names. The stored entries follow them.
    /// </summary>
    public void SynchronizeChagesField(IContainer<SV> source, bool all)
    {
      HashSet<int> changed = (source as IContainer)?.ChangedObjectData;
      foreach (KeyValuePair<int, SV> pair in source.GetElements().ToList())
      {
        if (all || changed == null || changed.Contains(pair.Key))
        {
          containerSm.AddWithId(pair.Value, pair.Key);
        }
      }
    }

    public void BeginImport()
    {
      StopSynchronize();
      changesField = new HashSet<int>();
      wsEntities.CollectionChanged += RecordImportChange;
    }

    /// <summary>
    /// Hands the entries recorded since BeginImport to the model.
    /// </summary>
    public void EndImport()
    {
      if (changesField == null)
      {
        return;
      }
      foreach (int key in changesField)
      {
        if (wsEntities.TryGetValue(key, out WV value))
        {
          containerSm.AddWithId(CreateSmFromWs(new KeyValuePair<int, WV>(key, value)), key);
        }
      }
    }

    /// <summary>
    /// Forgets the recorded changes and keeps the two sides in step again.
    /// </summary>
    public void ResetChagesField()
    {
      wsEntities.CollectionChanged -= RecordImportChange;
      changesField = null;
      if (!IsSynchronization)
      {
        StartSynchronize();
      }
    }

    /// <summary>
    /// The stored entry of a model item (the one under its Id); default when none is.
    /// </summary>
    protected WV GetDataByEntity(SV entity)
    {
      foreach (KeyValuePair<int, SV> pair in containerSm.GetElements())
      {
        if (ReferenceEquals(pair.Value, entity))
        {
          return wsEntities.TryGetValue(pair.Key, out WV data) ? data : default;
        }
      }
      return default;
    }

    /// <summary>
    /// Records that the entry of a container's item changed: it is told as a replaced entry, so the
    /// repository's content counts as modified and is saved.
    /// </summary>
    protected void WriteToAudit(string containerName, int id, WV data)
    {
      changesField?.Add(id);
      NotifyMapChange(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, new KeyValuePair<int, WV>(id, data), new KeyValuePair<int, WV>(id, data)));
    }

    private void RecordImportChange(object sender, NotifyCollectionChangedEventArgs e)
    {
      foreach (object item in e.NewItems ?? new object[0])
      {
        if (item is KeyValuePair<int, WV> pair)
        {
          changesField?.Add(pair.Key);
        }
      }
    }
  }
}
