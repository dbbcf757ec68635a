using System;
using System.Linq;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlModel.Tables.Xml;

namespace SyneLin.MprlEditor.Util
{
  /// <summary>
  /// Makes the tables and element headers that the importers fill in a library kept in an XML file.
  /// The Nx table files themselves (another program's format) are not
  /// read: their imports report that they did not succeed.
  /// </summary>
  public static class ImporterNx
  {
    public static bool ImportTableGroup(IStorage storage) => false;

    public static bool ImportTableFromFile(IStorage storage) => false;

    /// <summary>
    /// The id of the table of that name in the group with that id (or, with an empty id, that name)
    /// in the container of that kind; the container, group and table are made when missing, so
    /// repeated calls give the same table. A store not kept in an XML file throws.
    /// </summary>
    public static Guid CreateMprlElementHeaderTable(IStorage storage, TableContainerType containerType, string tableGroupName, string tableName, Guid tableGroupId)
    {
      if (!storage.IsStorageXamlOrUserXaml())
      {
        throw new InvalidOperationException("Only a library kept in an XML file takes new tables.");
      }
      MprlDBRoot root = ((XamlStorage)storage).StorageData;
      MprlDBFactory.CreateContainer(root, containerType);
      MprlTableTypeContainer container = root.TableTypeContainerList.First(c => c.ContainerType == containerType);
      MprlTableGroup group = container.Groups.FirstOrDefault(g => tableGroupId != Guid.Empty && g.GroupID == tableGroupId)
        ?? container.Groups.FirstOrDefault(g => g.Name == tableGroupName);
      if (group == null)
      {
        group = new MprlTableGroup { Name = tableGroupName };
        if (tableGroupId != Guid.Empty)
        {
          group.GroupID = tableGroupId;
        }
        container.Groups.Add(group);
      }
      return MprlDBFactory.CreateElementHeaderTable(root, containerType, group.Name, tableName, Guid.Empty);
    }

    /// <summary>
    /// A new element header for the store (the importer fills in its table, kind, element and name).
    /// </summary>
    public static IMprlElementHeader CreateElementHeader(IStorage storage)
    {
      return new MprlElementHeader();
    }
  }
}
