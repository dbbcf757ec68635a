using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PrideZa.Diagnostics.Checks;
using PrideZa.UserMprl;
using SyneLin.MprlModel;

namespace SyneLin.MprlClient.ViewModel
{
  /// <summary>
  /// The library tree of a store: a root for the library's tables and one for the user's, each with
  /// its kinds of tables (containers), their groups and tables, the tables the filter lets through;
  /// then, when a user database is given, its tables by shape.
  /// </summary>
  public class TreeVM
  {
    private readonly IStorage storage;
    private readonly IUserMprlDatabaseService userMprlDatabaseService;

    public TreeVM(IStorage storage, IMprlFilter filter, bool canCreateNewItems, IUserMprlDatabaseService userMprlDatabaseService)
    {
      this.storage = storage;
      this.userMprlDatabaseService = userMprlDatabaseService;
      CanCreateNewItems = canCreateNewItems;
      Refresh(filter);
    }

    public ObservableCollection<TreeItemVM> TreeRoot { get; } = new ObservableCollection<TreeItemVM>();

    /// <summary>Whether new tables and elements may be made in the store.</summary>
    public bool CanCreateNewItems { get; }

    /// <summary>
    /// Builds the tree anew from the store and the user database.
    /// </summary>
    public void Refresh(IMprlFilter filter)
    {
      TreeRoot.Clear();
      IList<DatabaseTableDescription> tables = storage.GetDatabaseTree(filter) ?? new List<DatabaseTableDescription>();
      foreach (IGrouping<bool, DatabaseTableDescription> store in tables.GroupBy(t => t.UserTable))
      {
        var root = new TreeItemVM(store.Key ? "User tables" : "Library", Level.Root, store.First());
        foreach (IGrouping<TableContainerType, DatabaseTableDescription> kind in store.GroupBy(t => t.ContainerType))
        {
          var container = new TreeItemVM(kind.Key.ToString(), Level.Container, kind.First());
          foreach (IGrouping<Guid, DatabaseTableDescription> group in kind.GroupBy(t => t.TableGroupID))
          {
            var groupItem = new TreeItemVM(group.First().GroupName, Level.Group, group.First());
            foreach (DatabaseTableDescription table in group)
            {
              groupItem.Children.Add(new TreeItemVM(table.TableName, Level.Table, table));
            }
            container.Children.Add(groupItem);
          }
          root.Children.Add(container);
        }
        TreeRoot.Add(root);
      }

      if (userMprlDatabaseService != null)
      {
        var root = new TreeItemVM("User database", Level.Root, new DatabaseTableDescription { UserTable = true, ContainerType = TableContainerType.CrossSection });
        foreach (IGrouping<Guid, PrideZa.UserMprl.Infrastructure.Entities.Table> shape in userMprlDatabaseService.TableRepository.GetAll().GetResultFromAwaiterOnNonUiThread().GroupBy(t => t.ShapeId))
        {
          var shapeItem = new UserMprlTypeTreeItemVM(ShapeName(shape.Key), shape.Key);
          foreach (PrideZa.UserMprl.Infrastructure.Entities.Table table in shape)
          {
            shapeItem.Children.Add(new UserMprlTableTreeItemVM(table));
          }
          root.Children.Add(shapeItem);
        }
        TreeRoot.Add(root);
      }
    }

    private static string ShapeName(Guid shapeId)
    {
      try
      {
        return PrideZa.CssData.Shapes.ShapeId.GetType(shapeId).Name;
      }
      catch (Exception)
      {
        return shapeId.ToString();
      }
    }
  }
}
