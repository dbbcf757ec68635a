/*
 * Deletes a tree node chosen in the editor. The node can be a user-database table together with
 * all its cross-sections, a group or table in an XML or builtin file storage, or a manufacturer
 * group in the JSON storage of an aggregate. After the matching branch, the node is taken out of
 * the view model tree by a recursive search starting from each root. The XML branches and the
 * aggregate branch can return early; those returns leave the tree as it is.
 */
using CI.MPRL.MprlModel_v2.Storage;
using SyneLin.MprlClient.Properties;
using SyneLin.MprlClient.ViewModel;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlModel.Tables.Xml;
using PrideZa.CssData.Shapes;
using PrideZa.Diagnostics.Checks;
using PrideZa.Mvvm;
using PrideZa.Mvvm.Command;
using PrideZa.MprlModelManufacturers;
using PrideZa.UserMprl;
using PrideZa.UserMprl.Infrastructure.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.MprlEditor.Commands
{
    internal class DeleteTreeItemCommand : CommandBaseWithValidation
    {
        private IStorage storage;
        private MprlEditor.ViewModel.MainViewModel mainVM;
        private bool enableConfirmation;
        private readonly IUserMprlDatabaseService _userMprlDatabaseService;

        public DeleteTreeItemCommand(IStorage storage, MprlEditor.ViewModel.MainViewModel mainVM, IUserMprlDatabaseService userMprlDatabaseService, bool enableConfirmation = true) : base()
        {
            this.storage = storage;
            this.mainVM = mainVM;
            this.enableConfirmation = enableConfirmation;
            _userMprlDatabaseService = userMprlDatabaseService;
        }

        public override void Execute(object parameter)
        {
            // Parameters other than TreeItemVM are ignored without any message.
            if (parameter is not TreeItemVM item)
            {
                return;
            }

            if (enableConfirmation && MessageBox.Show(string.Format(Resources.DeleteConfirm, item.Name), Resources.Delete, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            // User-database tables are recognised by their view model type before the storage type
            // is checked, so they take this path whatever the storage is.
            if (item is UserMprlTableTreeItemVM table)
            {
                // Deletes all types
                if(table.Table.Id == ShapeSteelGcss.Id)
                {
                    // The general cross-section table uses the Gcss query service and repository,
                    // and every other table uses the Css ones; each item is removed and waited on
                    // one at a time.
                    var items2 = _userMprlDatabaseService.GcssQueryService.GetAllByTable(table.Table.Id).GetResultFromAwaiterOnNonUiThread();
                    foreach (var i in items2)
                    {
                        _userMprlDatabaseService.GcssRepository.Remove(i).WaitForAwaiterResultOnNonUiThread();
                    }
                }
                else
                {
                    var items = _userMprlDatabaseService.CssQueryService.GetAllByTable(table.Table.Id).GetResultFromAwaiterOnNonUiThread();
                    foreach (var i in items)
                    {
                        _userMprlDatabaseService.CssRepository.Remove(i).WaitForAwaiterResultOnNonUiThread();
                    }
                }

                // The table record is removed only after all of its items.
                _userMprlDatabaseService.TableRepository.Remove(table.Table).WaitForAwaiterResultOnNonUiThread();
            }
            else if (IsAnyStorageTypeInMultiStorage(new StorageType[2]
            {
                StorageType.XmlFile,
                StorageType.BuiltinFile
            }))
            {
                // A node without a tag has no table id to search by, so the command ends here and
                // the tree keeps the node.
                if (item.Tag == null)
                    return;

                List<XamlStorage> xamlStorages = (storage as MprlStorageAggregate).Storages.OfType<XamlStorage>().ToList();
                RemoveGroupOrTableFromXaml(xamlStorages, item);
            }
            else if (storage.StorageType == StorageType.XmlFile || storage.StorageType == StorageType.BuiltinFile)
            {
                if (item.Tag == null)
                    return;

                XamlStorage xamlStorage = storage as XamlStorage;
                RemoveGroupOrTableFromXaml(xamlStorage, item);
            }
            else
            {
                // Only group-level nodes of an aggregate storage reach the deletion below; every
                // other case ends without touching the tree.
                if (storage is not MprlStorageAggregate mprlStorageAggregate || item.Level != Level.Group)
                    return;

                // The node name is passed as the manufacturer id; if the aggregate has no JSON
                // storage the call is skipped, but the node is still removed from the tree below.
                mprlStorageAggregate.Storages.OfType<JsonStorage>().FirstOrDefault()?.DeleteManufacturer(item.Name);
            }

            UpdateTree(item);
        }

        private void UpdateTree(TreeItemVM item)
        {
            foreach (var root in mainVM.TreeViewModel.TreeRoot)
            {
                UpdateTreeInternal(root, item);
            }
        }

        /// <summary>
        /// Removes the item from the first node whose direct children contain it, without searching
        /// further below that node; sibling subtrees are still visited through the caller's loop.
        /// </summary>
        private void UpdateTreeInternal(TreeItemVM node, TreeItemVM item)
        {
            if (node.Children.Contains(item))
            {
                node.Children.Remove(item);
            }
            else
            {
                foreach (var child in node.Children)
                {
                    UpdateTreeInternal(child, item);
                }
            }
        }

        /// <summary>
        /// Returns false for anything that is not a MultiStorage MprlStorageAggregate; otherwise
        /// returns true if any child storage has one of the searched types.
        /// </summary>
        private bool IsAnyStorageTypeInMultiStorage(StorageType[] searchedStorageTypes)
        {
            if (storage.StorageType != StorageType.MultiStorage || storage is not MprlStorageAggregate multiStorage)
            {
                return false;
            }

            return multiStorage.Storages.Any((IStorage x) => searchedStorageTypes.Contains(x.StorageType));
        }

        /// <summary>
        /// Picks the first XAML storage that holds the node's table id, even for a group node; if
        /// none matches, nothing is removed there, but the tree node is still removed afterwards.
        /// </summary>
        private void RemoveGroupOrTableFromXaml(List<XamlStorage> xamlStorages, TreeItemVM item)
        {
            XamlStorage xamlStorage = xamlStorages.FirstOrDefault((XamlStorage x) => x.StorageData.GetTable(item.Tag.TableUniqueID) != null);

            if (xamlStorage == null)
                return;

            RemoveGroupOrTableFromXaml(xamlStorage, item);
        }

        /// <summary>
        /// A group node removes its whole group by TableGroupID and a table node a single table by
        /// TableUniqueID; nodes at other levels change nothing in storage.
        /// </summary>
        private void RemoveGroupOrTableFromXaml(XamlStorage xamlStorage, TreeItemVM item)
        {
            MprlDBRoot storageData = xamlStorage.StorageData;
            if (item.Level == Level.Group)
            {
                storageData.RemoveTableGroup(item.Tag.TableGroupID);
            }
            else if (item.Level == Level.Table)
            {
                storageData.RemoveTable(item.Tag.TableUniqueID);
            }
        }
    }
}
