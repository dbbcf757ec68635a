/*
 * Lets the user rename a group or table node of an XML or builtin file storage through a property
 * dialog that edits the tree view model directly. When the dialog is accepted, the node's new Name
 * is written into the storage data under the group id or table id from the node's tag.
 */
using GALVENO.UI.Common;
using SyneLin.MprlClient.ViewModel;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables.Access.Xml;
using PrideZa.Mvvm;
using PrideZa.Mvvm.Command;

namespace SyneLin.MprlEditor.Commands
{
    internal class EditTreeItemCommand : CommandBaseWithValidation
    {
        private readonly IStorage storage;
        private readonly MprlEditor.ViewModel.MainViewModel mainVM;
        private readonly IPropertyPresenterFactory _propertyPresenterFactory;

        public EditTreeItemCommand(IStorage storage, MprlEditor.ViewModel.MainViewModel mainVM, IPropertyPresenterFactory propertyPresenterFactory)
          : base()
        {
            this.storage = storage;
            this.mainVM = mainVM;
            _propertyPresenterFactory = propertyPresenterFactory;
        }

        public override void Execute(object parameter)
        {
            if (parameter is not TreeItemVM treeVM)
                return;

            StorageType storageType = storage.StorageType;
            if (!(storageType == StorageType.XmlFile || storageType == StorageType.BuiltinFile))
                return; 

            // The cast holds because only the two XAML-backed storage types pass the check above.
            XamlStorage xamlStorage = storage as XamlStorage;
            var mprlTree = xamlStorage.StorageData;

            PropEditDialog2 newEditDialog = new PropEditDialog2(null, _propertyPresenterFactory, null, treeVM, true);
            // Nothing is written back when the dialog is cancelled.
            if (newEditDialog.ShowDialog() != true)
                return;

            // Accepted edits to nodes at other levels are not written to storage.
            if (treeVM.Level == Level.Group)
            {
                mprlTree.RenameTableGroup(treeVM.Name, treeVM.Tag.TableGroupID);
            }
            else if (treeVM.Level == Level.Table)
            {
                mprlTree.RenameTable(treeVM.Name, treeVM.Tag.TableUniqueID);
            }
        }
    }
}
