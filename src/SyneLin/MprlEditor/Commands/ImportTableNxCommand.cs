/*
 * Imports a single table into the injected storage through ImporterNx and reports failure when it
 * returns false. Unlike the CSV table import, it uses the storage as given and regenerates the
 * view without passing a table description.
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
internal class ImportTableNxCommand : CommandBaseWithValidation
{
    IStorage storage;
    MainViewModel mainVM;

    public ImportTableNxCommand(IStorage storage, MainViewModel mainVM)
    {
        this.storage = storage;
        this.mainVM = mainVM;
    }

    public override void Execute(object parameter)
    {
        if (!ImporterNx.ImportTableFromFile(storage))
            MessageBox.Show(MprlClient.Properties.Resources.ImportNotSuccess);
        mainVM.RegenerateView();
    }
}
