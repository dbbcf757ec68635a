using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.MprlModel.Tables.Xml;

namespace SyneLin.MprlModel.Tables.Access.Xml
{
  /// <summary>
  /// Finds, adds, moves, renames and removes the tables, groups and elements of a library's root.
  /// An element's header stands in its table; the element itself in the root's index of its kind.
  /// </summary>
  public static class QueryTools
  {
    /// <summary>
    /// The headers of the table with that id, or null when the root has no such table.
    /// </summary>
    public static IList<IMprlElementHeader> GetTable(this MprlDBRoot root, Guid tableId)
    {
      return FindTable(root, tableId)?.Elements;
    }

    public static IMprlElementHeaderTable FindTable(this MprlDBRoot root, Guid tableId)
    {
      return AllGroups(root).SelectMany(g => g.Tables).FirstOrDefault(t => t.UniqueTableID == tableId);
    }

    public static MprlTableGroup FindTableGroup(this MprlDBRoot root, Guid groupId)
    {
      return AllGroups(root).FirstOrDefault(g => g.GroupID == groupId);
    }

    /// <summary>
    /// The index that holds the elements of a kind of container.
    /// </summary>
    public static MprlElementTable GetIndex(this MprlDBRoot root, TableContainerType containerType)
    {
      switch (containerType)
      {
        case TableContainerType.CrossSection:
          return root.CrossSectionIndex;
        case TableContainerType.Material:
          return root.MaterialIndex;
        case TableContainerType.PlateThickness:
          return root.PlateThicknessIndex;
        case TableContainerType.SteelStrand:
          return root.SteelStrandsIndex;
        case TableContainerType.Fastener:
          return root.FastenersIndex;
      }
      return null;
    }

    public static IMprlElement GetElement(this MprlDBRoot root, IMprlElementHeader header)
    {
      MprlElementTable index = GetIndex(root, header.ElementTableType);
      return index != null && index.Contains(header.UniqueElementId) ? index[header.UniqueElementId] : null;
    }

    /// <summary>
    /// Adds the header to the table it names and the element to the index of the header's kind.
    /// </summary>
    public static void AddMprlElement(MprlDBRoot root, IMprlElement element, IMprlElementHeader header)
    {
      IList<IMprlElementHeader> table = GetTable(root, header.DatabaseTableUniqueId)
        ?? throw new InvalidOperationException($"The library has no table {header.DatabaseTableUniqueId}.");
      table.Add(header);
      GetIndex(root, header.ElementTableType).Add(element);
    }

    public static void RemoveElement(this MprlDBRoot root, IMprlElementHeader header)
    {
      GetIndex(root, header.ElementTableType)?.Remove(header.UniqueElementId);
    }

    public static void RemoveElementHeader(this MprlDBRoot root, IMprlElementHeader header)
    {
      GetTable(root, header.DatabaseTableUniqueId)?.Remove(header);
    }

    /// <summary>
    /// Removes the table from its group, and its elements from the index.
    /// </summary>
    public static void RemoveTable(this MprlDBRoot root, Guid tableId)
    {
      foreach (MprlTableGroup group in AllGroups(root))
      {
        IMprlElementHeaderTable table = group.Tables.FirstOrDefault(t => t.UniqueTableID == tableId);
        if (table == null)
          continue;
        foreach (IMprlElementHeader header in table.Elements)
          RemoveElement(root, header);
        group.Tables.Remove(table);
        return;
      }
    }

    /// <summary>
    /// Removes the group with its tables and their elements.
    /// </summary>
    public static void RemoveTableGroup(this MprlDBRoot root, Guid groupId)
    {
      foreach (MprlTableTypeContainer container in root.TableTypeContainerList)
      {
        MprlTableGroup group = container.Groups.FirstOrDefault(g => g.GroupID == groupId);
        if (group == null)
          continue;
        foreach (IMprlElementHeaderTable table in group.Tables.ToList())
          RemoveTable(root, table.UniqueTableID);
        container.Groups.Remove(group);
        return;
      }
    }

    public static void RenameTable(this MprlDBRoot root, string name, Guid tableId)
    {
      IMprlElementHeaderTable table = FindTable(root, tableId);
      if (table != null)
        table.Name = name;
    }

    public static void RenameTableGroup(this MprlDBRoot root, string name, Guid groupId)
    {
      MprlTableGroup group = FindTableGroup(root, groupId);
      if (group != null)
        group.Name = name;
    }

    /// <summary>
    /// Moves a table, with its elements, into another group.
    /// </summary>
    public static void MoveTable(MprlDBRoot root, Guid tableId, Guid targetGroupId)
    {
      MprlTableGroup target = FindTableGroup(root, targetGroupId);
      MprlTableGroup source = AllGroups(root).FirstOrDefault(g => g.Tables.Any(t => t.UniqueTableID == tableId));
      if (target == null || source == null || source == target)
        return;
      IMprlElementHeaderTable table = source.Tables.First(t => t.UniqueTableID == tableId);
      source.Tables.Remove(table);
      target.Tables.Add(table);
    }

    private static IEnumerable<MprlTableGroup> AllGroups(MprlDBRoot root)
    {
      return root.TableTypeContainerList.SelectMany(c => c.Groups);
    }
  }
}
