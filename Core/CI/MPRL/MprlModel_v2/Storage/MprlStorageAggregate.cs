using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlService.ConversionTable;

namespace CI.MPRL.MprlModel_v2.Storage
{
  /// <summary>
  /// Several library stores seen as one: their trees together, and a table or element from the store
  /// that holds the table.
  /// </summary>
  public class MprlStorageAggregate : IStorage
  {
    private IMprlConversionTablesIndex conversionTables;

    public MprlStorageAggregate(IEnumerable<IStorage> storages)
    {
      Storages = storages.ToList();
    }

    public IList<IStorage> Storages { get; }

    public string Path { get; set; }

    public StorageType StorageType => StorageType.MultiStorage;

    public IMprlConversionTablesIndex ConversionTables
    {
      get => conversionTables;
      set
      {
        conversionTables = value;
        foreach (IStorage storage in Storages)
          storage.ConversionTables = value;
      }
    }

    public bool Load(bool refresh = false)
    {
      return Storages.Select(s => s.Load(refresh)).ToList().Any(loaded => loaded);
    }

    public void Save()
    {
      foreach (IStorage storage in Storages)
        storage.Save();
    }

    public void Close()
    {
      foreach (IStorage storage in Storages)
        storage.Close();
    }

    public IList<DatabaseTableDescription> GetDatabaseTree(IMprlFilter filter)
    {
      return Storages.SelectMany(s => s.GetDatabaseTree(filter)).ToList();
    }

    public IList<IMprlElementHeader> GetTable(Guid tableID)
    {
      return StorageOf(tableID)?.GetTable(tableID) ?? new List<IMprlElementHeader>();
    }

    public IMprlElement GetElement(IMprlElementHeader elementHeader)
    {
      return StorageOf(elementHeader.DatabaseTableUniqueId)?.GetElement(elementHeader);
    }

    public IMprlElementHeader GetElementById(Guid tableId, Guid elementId)
    {
      return StorageOf(tableId)?.GetElementById(tableId, elementId);
    }

    public IList<PropertyDescriptor> GetTableProperties(Guid tableID)
    {
      return StorageOf(tableID)?.GetTableProperties(tableID) ?? new List<PropertyDescriptor>();
    }

    public MprlTableProperties GetTablePropertiesStructured(Guid tableID)
    {
      return StorageOf(tableID)?.GetTablePropertiesStructured(tableID);
    }

    public IMprlElementHeader SearchElement(IMprlFilter filter, string elementName, string[] nameConversionTable = null)
    {
      return Storages.Where(s => s.GetDatabaseTree(filter).Count > 0)
        .Select(s => s.SearchElement(filter, elementName, nameConversionTable))
        .FirstOrDefault(h => h != null);
    }

    public IMprlElementHeader SearchElementInTable(string elementName, Guid tableId, string[] nameConversionTable = null)
    {
      return StorageOf(tableId)?.SearchElementInTable(elementName, tableId, nameConversionTable);
    }

    /// <summary>
    /// The store whose tree holds the table.
    /// </summary>
    private IStorage StorageOf(Guid tableId)
    {
      var all = new MprlFilter();
      return Storages.FirstOrDefault(s => s.GetDatabaseTree(all).Any(t => t.TableUniqueID == tableId));
    }
  }
}
