using System;
using System.Collections.Generic;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlService.ConversionTable;

namespace SyneLin.MprlModel
{
  /// <summary>
  /// A store of library tables (the built-in library, the user's tables, a manufacturer's catalogues ...):
  /// it lists its tables, gives a table's element headers and an element by its header.
  /// </summary>
  public interface IStorage
  {
    string Path { get; set; }

    StorageType StorageType { get; }

    IMprlConversionTablesIndex ConversionTables { get; set; }

    /// <summary>
    /// Reads the store; false when there is nothing to read.
    /// </summary>
    bool Load(bool refresh = false);

    void Save();

    void Close();

    IList<DatabaseTableDescription> GetDatabaseTree(IMprlFilter filter);

    IList<IMprlElementHeader> GetTable(Guid tableID);

    IMprlElement GetElement(IMprlElementHeader elementHeader);

    IMprlElementHeader GetElementById(Guid tableId, Guid elementId);

    IList<PropertyDescriptor> GetTableProperties(Guid tableID);

    MprlTableProperties GetTablePropertiesStructured(Guid tableID);

    /// <summary>
    /// The header of the element of that name in the tables the filter lets through; the name may
    /// also stand under the other names that the conversion table gives.
    /// </summary>
    IMprlElementHeader SearchElement(IMprlFilter filter, string elementName, string[] nameConversionTable = null);

    IMprlElementHeader SearchElementInTable(string elementName, Guid tableId, string[] nameConversionTable = null);
  }
}
