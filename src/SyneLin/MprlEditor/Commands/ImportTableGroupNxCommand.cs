/*
 * Imports a table group into the injected storage through ImporterNx and shows the import-failed
 * message when the importer returns false. It always calls RegenerateView afterwards, on success
 * and on failure alike, so the tree is rebuilt from the current storage.
 */
using System.Windows;
using SyneLin.MprlView.CustomViews;
using SyneLin.MprlClient.ViewModel;
using SyneLin.MprlEditor.ViewModel;
using SyneLin.MprlEditor.Util;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using PrideZa.Mvvm.Command;
using PrideZa.Mvvm.Messenger;
using GALVENO.UI.Common.Commands;

namespace SyneLin.MprlEditor.Commands;

public class ImportTableGroupNxCommand : CommandBaseWithValidation
{
    IStorage storage;
    MainViewModel mainVM;

    public ImportTableGroupNxCommand(IStorage storage, MainViewModel mainVM)
    {
        this.storage = storage;
        this.mainVM = mainVM;
    }

    public override void Execute(object parameter)
    {
        if (!ImporterNx.ImportTableGroup(storage))
            MessageBox.Show(MprlClient.Properties.Resources.ImportNotSuccess);
        mainVM.RegenerateView();
    }
}
