/*
 * Imports one table from a CSV file and rebuilds the editor view around the imported table. When
 * the injected storage is an aggregate, the command uses the first member storage of type
 * XamlUserTable; otherwise it uses the injected storage whatever its type. If no storage is found,
 * it logs a warning, shows the import-failed message and stops before any import.
 */
using System.Linq;
using System.Windows;
using CI.MPRL.MprlModel_v2.Storage;
using SyneLin.MprlView.CustomViews;
using SyneLin.MprlClient.ViewModel;
using SyneLin.MprlEditor.ViewModel;
using SyneLin.MprlEditor.Util;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using PrideZa.Diagnostics;
using PrideZa.Mvvm.Command;
using PrideZa.Mvvm.Messenger;
using GALVENO.UI.Common.Commands;

namespace SyneLin.MprlEditor.Commands;

public class ImportTableFromCSVCommand : CommandBaseWithValidation
{
    IStorage storage;
    MainViewModel mainVM;

    public ImportTableFromCSVCommand(IStorage storage, MainViewModel mainVM)
    {
        this.storage = storage;
        this.mainVM = mainVM;
    }

    private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("mprl.editor.importtablecsvcommand");

    public override void Execute(object parameter)
    {
        IStorage storageToUse = storage;
        if (storage.StorageType == StorageType.MprlStorageAggregate)
            storageToUse = (storage as MprlStorageAggregate)?.Storages.FirstOrDefault(storage => storage.StorageType == StorageType.XamlUserTable);

        if (storageToUse == null)
        {
            logger.LogWarning("Import csv failed because no XamlUserTable storage was found");
            MessageBox.Show(MprlClient.Properties.Resources.ImportNotSuccess);
            return;
        }
        var tableDescription = ImporterCSV.ImportTableFromFile(storageToUse);
        mainVM.RegenerateView(tableDescription);
    }
}
