/*
 * Moves a table to another group, both in the stored data and in the editor tree. Execute acts
 * only when the parameter is a MoveCommandParameter, the storage type is Xml or XamlUserTable, and
 * the subject is a table-level tree item. It first moves the table in the storage data, then
 * detaches the subject from its old tree parent and appends it to the target's children. All other
 * levels and storage types are ignored.
 */
using GALVENO.UI.Common.Commands;
using SyneLin.MprlView.CustomViews;
using SyneLin.MprlClient.ViewModel;
using SyneLin.MprlEditor.ViewModel;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables.Access.Xml;
using PrideZa.Mvvm.Command;
using PrideZa.Mvvm.Messenger;
using System.Collections.Generic;
using System.Windows;

namespace SyneLin.MprlEditor.Commands;
internal class MoveTreeItemCommand : CommandBaseWithValidation
{
    IStorage storage;
    MainViewModel mainVM;

    public MoveTreeItemCommand(IStorage storage, MainViewModel mainVM)
    {
        this.storage = storage;
        this.mainVM = mainVM;
    }

    public override void Execute(object parameter)
    {
        if (parameter is MoveCommandParameter p)
        {
            if (storage.StorageType == StorageType.Xml || storage.StorageType == StorageType.XamlUserTable) //mprl
            {
                XamlStorage xs = storage as XamlStorage;
                if ((p.Subject as TreeItemVM).Level == Level.Table)
                {
                    // Storage is updated before the tree so the data holds the new group ID even
                    // though the tree nodes are only rearranged, not rebuilt.
                    SyneLin.MprlModel.Tables.Access.Xml.QueryTools.MoveTable(xs.StorageData, (p.Subject as TreeItemVM).Tag.TableUniqueID, (p.Target as TreeItemVM).Tag.TableGroupID);
                    // Detaching first keeps the subject from appearing under both its old and its
                    // new group once it is added below.
                    RemoveTreeItem((p.Subject as TreeItemVM));
                    // An empty target takes a copy of the moved item's Tag, which gives it table
                    // data to show, while keeping its own group; the moved item's Tag, which its old
                    // group may share, stays as it is.
                    if ((p.Target as TreeItemVM).Children.Count == 0)
                    {
                        DatabaseTableDescription tag = (p.Subject as TreeItemVM).Tag, group = (p.Target as TreeItemVM).Tag;
                        (p.Target as TreeItemVM).Tag = new DatabaseTableDescription { TableName = tag.TableName, TableUniqueID = tag.TableUniqueID, GroupName = group.GroupName, TableGroupID = group.TableGroupID,
                            ContainerType = tag.ContainerType, CountryCode = tag.CountryCode, UserTable = tag.UserTable, Manufacturer = tag.Manufacturer, CatalogVersion = tag.CatalogVersion };
                    }
                    (p.Target as TreeItemVM).Children.Add(p.Subject as TreeItemVM);
                }
            }
        }
    }

    /// <summary>
    /// Walks the tree by depth. A Container item is searched among the children of each root item,
    /// a Group item one level deeper, and a Table item one level deeper again. Items are compared
    /// with ==, the first match is removed, and items of any other level are never found.
    /// </summary>
    private void RemoveTreeItem(TreeItemVM item)
    {
        foreach (TreeItemVM container in mainVM.TreeViewModel.TreeRoot)
        {
            foreach (TreeItemVM node in container.Children)
            {
                if (item.Level == Level.Container)
                {
                    if (node == item)
                    {
                        container.Children.Remove(node);
                        // Returning right after Remove stops the enclosing foreach from advancing
                        // over a collection it has just changed.
                        return;
                    }
                    continue;
                }
                foreach (TreeItemVM table in node.Children)
                {
                    if (item.Level == Level.Group)
                    {
                        if (table == item)
                        {
                            node.Children.Remove(table);
                            return;
                        }
                        continue;
                    }
                    foreach (TreeItemVM row in table.Children)
                    {
                        if (item.Level == Level.Table)
                        {
                            if (row == item)
                            {
                                table.Children.Remove(row);
                                return;
                            }
                            continue;
                        }
                    }
                }
            }
        }
    }
}
