/*
 * Imports a table group from a CSV file into the injected storage through ImporterCSV and shows
 * the import-failed message when the importer returns false. It then regenerates the main view
 * either way, so the tree shows whatever the importer left in storage.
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

public class ImportTableGroupFromCSVCommand : CommandBaseWithValidation
{
    IStorage storage;
    MainViewModel mainVM;

    public ImportTableGroupFromCSVCommand(IStorage storage, MainViewModel mainVM)
    {
        this.storage = storage;
        this.mainVM = mainVM;
    }

    public override void Execute(object parameter)
    {
        if (!ImporterCSV.ImportTableGroupFromFile(storage))
            MessageBox.Show(MprlClient.Properties.Resources.ImportNotSuccess);
        mainVM.RegenerateView();
    }
}
