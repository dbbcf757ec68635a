/*
 * Opens a property dialog for the element behind a selected header. If the user accepts, it writes
 * the element back to storage and refreshes the header and the main view. Only XML and builtin
 * file storages are edited. A bolt assembly is shown through its own view model instead of the raw
 * element.
 */
using CI.DataModel;
using GALVENO.UI.Common;
using SyneLin.MprlClient.Editor.Commands;
using SyneLin.MprlClient.ViewModel;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Fasteners;
using SyneLin.MprlModel.StorageManager;
using PrideZa.Mvvm;
using PrideZa.Mvvm.Command;
using PrideZa.MprlModelManufacturers;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;

namespace SyneLin.MprlEditor.Commands
{
    internal class EditMprlElementCommand : CommandBaseWithValidation
    {
        private IStorage storage;
        private MprlEditor.ViewModel.MainViewModel mainVM;
        private readonly IPropertyPresenterFactory _propertyPresenterFactory;

        public EditMprlElementCommand(IStorage storage, MprlEditor.ViewModel.MainViewModel mainVM, IPropertyPresenterFactory propertyPresenterFactory)
          : base()
        {
            this.storage = storage;
            this.mainVM = mainVM;
            _propertyPresenterFactory = propertyPresenterFactory;
        }

        public override bool CanExecute(object parameter)
        {
            // CanExecute checks the main view model's selected header, while Execute acts on its
            // parameter, so the two can refer to different headers.
            return mainVM.SelectedElementHeader is IMprlElementHeader;
        }

        public override void Execute(object parameter)
        {
            if (parameter is not IMprlElementHeader iMprlElementHeader)
                return;

            if (storage.StorageType != StorageType.XmlFile && storage.StorageType != StorageType.BuiltinFile)
                return; 

            // The full element is loaded from storage through the header, and it is the element
            // that the dialog edits.
            IMprlElement selectedItem = storage.GetElement(iMprlElementHeader);
            PropEditDialog2 editDialog = new PropEditDialog2(null, _propertyPresenterFactory, null, selectedItem, true);
            // For a bolt assembly the first dialog is replaced by one built on BoldAssemblyVM, and
            // the last constructor argument becomes false instead of true.
            if (selectedItem is IBoltAssembly)
            {
                var vm = new BoldAssemblyVM(selectedItem as IBoltAssembly, storage);
                editDialog = new PropEditDialog2(null, _propertyPresenterFactory, null, vm, false);
            }
            bool? showDialog = editDialog.ShowDialog();
            // Only a true result saves; a false or null result leaves storage and the header
            // unchanged.
            if (showDialog.HasValue && showDialog.Value)
            {
                new UpdateMprlElementCmd().Execute(new UpdateMprlElementCmdArg()
                {
                    Storage = storage,
                    MprlElement = selectedItem,
                });
                // The header's name is copied from the element because the dialog edited the
                // element and not the header.
                iMprlElementHeader.Name = selectedItem.Name;
                selectedItem.RaisePropertyChanged(string.Empty); // MVVM does not give feedback otherwise
                iMprlElementHeader.RaisePropertyChanged(string.Empty); // MVVM does not give feedback otherwise
                mainVM.RefreshSelectedElement();
            }
        }
    }
}
