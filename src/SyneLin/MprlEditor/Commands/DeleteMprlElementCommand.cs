/*
 * Deletes the item the user targets in the profile editor. That item is one of four things: a
 * user-database cross-section, a user-database general cross-section, an element kept in an XML or
 * builtin file storage, or, when the selected tree header is a general-anchor group, the whole
 * manufacturer behind that group in the JSON storage. CanExecute and Execute test the same kinds
 * of parameter. Each branch refreshes the main view model after its removal, either by reassigning
 * SelectedTableHeader or by rebuilding SelectedTable. The storage, main view model and user
 * database service come in once through the constructor and are shared by every branch.
 */
using CI.MPRL.MprlModel_v2.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using SyneLin.MprlClient.Properties;
using SyneLin.MprlClient.Services;
using SyneLin.MprlClient.ViewModel;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlModel.Tables.Xml;
using PrideZa.CssData.Shapes;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Checks;
using PrideZa.Diagnostics.UserEvents;
using PrideZa.Mvvm;
using PrideZa.Mvvm.Command;
using PrideZa.MprlModelManufacturers;
using PrideZa.UserMprl;
using PrideZa.UserMprl.Infrastructure.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SyneLin.MprlEditor.Commands
{
    internal class DeleteMprlElementCommand : CommandBaseWithValidation
    {
        private IStorage storage;
        private MprlEditor.ViewModel.MainViewModel mainVM;
        /// <summary>
        /// When false, the cross-section, general cross-section and element branches delete without
        /// a Yes/No dialog; the anchor group branch asks regardless.
        /// </summary>
        private bool enableConfirmation;
        private readonly IUserMprlDatabaseService _userMprlDatabaseService;
        private static readonly IIdeaLogger _logger = IdeaDiagnostics.GetLogger("mprl.editor.deletemprlelementcommand");

        public DeleteMprlElementCommand(IStorage storage, MprlEditor.ViewModel.MainViewModel mainVM, IUserMprlDatabaseService userMprlDatabaseService, bool enableConfirmation = true)
          : base()
        {
            this.storage = storage;
            this.mainVM = mainVM;
            this.enableConfirmation = enableConfirmation;

            _userMprlDatabaseService = userMprlDatabaseService;
        }

        /// <summary>
        /// A selected general-anchor group enables the command whatever the parameter is; otherwise
        /// anchor elements are refused and only the three parameter kinds handled by Execute are
        /// accepted.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            _ = mainVM.SelectedTableHeader;

            if (IsSelectedElementGeneralAnchorGroup())
            {
                return true;
            }

            // Anchors wrapped in an ElementVM are refused here, although the ElementVM branch of
            // Execute itself would accept any ElementVM.
            if (parameter is ElementVM elementVM && elementVM.Element is MprlAnchor)
            {
                return false;
            }

            return parameter is CrossSection || parameter is GeneralCrossSection || parameter is ElementVM;
        }

        public override void Execute(object parameter)
        {
            // With confirmation disabled a CrossSection is removed without being asked about.
            if (parameter is CrossSection cs)
            {
                if (enableConfirmation && MessageBox.Show(string.Format(Resources.DeleteConfirm, cs.Name), Resources.Delete, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    return;

                // The current cursor is kept so it can be put back once the removal, logging and
                // refresh have run in this order.
                Cursor prevCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                _userMprlDatabaseService.CssRepository.Remove(cs).WaitForAwaiterResultOnNonUiThread();
                // The event names the shape type looked up from the shape's TypeId.
                IdeaEvent uevent = new MprlEvent("delete_shape", "Deleted cross-section", ShapeId.GetType(cs.Shape.TypeId).Name, 0);
                _logger.LogEventInformation(uevent);

                // The header is reassigned to its own value so the view model's setter runs again
                // after the deletion; this branch does no other refresh.
                mainVM.SelectedTableHeader = mainVM.SelectedTableHeader;
                Mouse.OverrideCursor = prevCursor;
            }

            if (parameter is GeneralCrossSection generalCrossSection)
            {
                // As with CrossSection, only the dialog depends on confirmation being enabled.
                {
                    if (enableConfirmation && MessageBox.Show(string.Format(Resources.DeleteConfirm, generalCrossSection.Name), Resources.Delete, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                        return;

                    Cursor prevCursor = Mouse.OverrideCursor;
                    Mouse.OverrideCursor = Cursors.Wait;
                    _userMprlDatabaseService.GcssRepository.Remove(generalCrossSection).WaitForAwaiterResultOnNonUiThread();
                    // Unlike the cross-section branch, the logged type is fixed to the
                    // ShapeSteelGcss type name rather than read from the shape.
                    IdeaEvent uevent = new MprlEvent("delete_shape", "Deleted cross-section", nameof(ShapeSteelGcss), 0);
                    _logger.LogEventInformation(uevent);

                    mainVM.SelectedTableHeader = mainVM.SelectedTableHeader;
                    Mouse.OverrideCursor = prevCursor;
                }
            }
            else if (parameter is ElementVM elementVM)
            {
                if (enableConfirmation && MessageBox.Show(string.Format(Resources.DeleteConfirm, elementVM.MprlElement.Name), Resources.Delete, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return;
                }

                // An aggregate storage that holds at least one XML or builtin storage is searched
                // for the child that owns the element's table; a plain XML or builtin storage is
                // used directly; any other storage type leaves the element in place.
                if (IsAnyStorageTypeInMultiStorage(new StorageType[2]
                {
                    StorageType.XmlFile,
                    StorageType.BuiltinFile
                }))
                {
                    // The cast holds because IsAnyStorageTypeInMultiStorage returns true only when
                    // storage is an MprlStorageAggregate.
                    List<XamlStorage> xamlStorages = (storage as MprlStorageAggregate).Storages.OfType<XamlStorage>().ToList();
                    RemoveElementFromXaml(xamlStorages, elementVM);
                }
                else if (storage.StorageType == StorageType.XmlFile || storage.StorageType == StorageType.BuiltinFile)
                {
                    XamlStorage xamlStorage = storage as XamlStorage;
                    RemoveElementFromXaml(xamlStorage, elementVM);
                }
            }
            else if (IsSelectedElementGeneralAnchorGroup())
            {
                // This dialog is shown even when enableConfirmation is false.
                if (MessageBox.Show(string.Format(Resources.DeleteConfirm, mainVM.SelectedTableHeader.Name), Resources.Delete, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    return;

                if (storage is MprlStorageAggregate mprlStorageAggregate)
                {
                    DatabaseTableDescription tag = mainVM.SelectedTableHeader.Tag;
                    // The manufacturer id is the plain concatenation of the two tag values, so
                    // Manufacturer "ABC" with CatalogVersion "2" gives "ABC2".
                    string manufacturerId = tag.Manufacturer + tag.CatalogVersion;
                    JsonStorage jsonStorage = mprlStorageAggregate.Storages.OfType<JsonStorage>().FirstOrDefault();
                    if (jsonStorage != null)
                    {
                        jsonStorage.DeleteManufacturer(manufacturerId);

                        // The table id is read from the tag before the tag is cleared; the list is
                        // then rebuilt from the first header left in that table, or emptied if
                        // none remain.
                        IList<IMprlElementHeader> table = mprlStorageAggregate.GetTable(mainVM.SelectedTableHeader.Tag.TableUniqueID);
                        mainVM.SelectedTableHeader.Tag = null;
                        UpdateElementList(table.FirstOrDefault(), storage);
                    }
                }
            }
        }

        /// <summary>
        /// Loads every header of the table that contains the given header into SelectedTable; a
        /// null header clears SelectedTable instead.
        /// </summary>
        private void UpdateElementList(IMprlElementHeader elementHeader, IStorage storage)
        {
            if (elementHeader == null)
            {
                mainVM.SelectedTable = null;
                return;
            }

            mainVM.SelectedTable = storage.GetTable(elementHeader.DatabaseTableUniqueId).Cast<object>().ToList();
        }

        /// <summary>
        /// True only for a non-null, group-level header with a tag whose container type is
        /// GeneralAnchorCrossSection.
        /// </summary>
        private bool IsSelectedElementGeneralAnchorGroup()
        {
            TreeItemVM selectedTableHeader = mainVM.SelectedTableHeader;
            if (selectedTableHeader != null && selectedTableHeader.Tag != null && selectedTableHeader.Level == Level.Group)
            {
                return selectedTableHeader.Tag.ContainerType.Equals(TableContainerType.GeneralAnchorCrossSection);
            }

            return false;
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
        /// Uses the first XAML storage whose data contains the element's table; if none does,
        /// nothing is removed and the list is not refreshed.
        /// </summary>
        private void RemoveElementFromXaml(List<XamlStorage> xamlStorages, ElementVM elementVM)
        {
            XamlStorage xamlStorage = xamlStorages.FirstOrDefault((XamlStorage x) => x.StorageData.GetTable(elementVM.MprlElement.DatabaseTableUniqueId) != null);

            if (xamlStorage == null)
                return;

            RemoveElementFromXaml(xamlStorage, elementVM);
        }

        /// <summary>
        /// Finds the stored header by table id and element id, removes both the element and its
        /// header from that storage's data, then reloads the list.
        /// </summary>
        private void RemoveElementFromXaml(XamlStorage xamlStorage, ElementVM elementVM)
        {
            MprlDBRoot storageData = xamlStorage.StorageData;
            IMprlElementHeader element = storageData.GetTable(elementVM.MprlElement.DatabaseTableUniqueId)
                .FirstOrDefault(x => x.UniqueElementId == elementVM.MprlElement.UniqueElementId);
            storageData.RemoveElement(element);
            storageData.RemoveElementHeader(element);

            // The removed header still carries its table id, and the reload reads from the
            // command's storage field, which is the aggregate in the multi-storage case.
            UpdateElementList(element, storage);
        }
    }
}
