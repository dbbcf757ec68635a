/*
 * Imports containers from CSV into the storage and shows a message if ImporterCSV reports failure;
 * in both cases the main view is then regenerated.
 */
using SyneLin.MprlClient.Properties;
using SyneLin.MprlEditor.Util;
using SyneLin.MprlModel;
using PrideZa.Mvvm;
using PrideZa.Mvvm.Command;
using System.Windows;

namespace SyneLin.MprlEditor.Commands
{
    public class ImportContainersFromCSVCommand : CommandBaseWithValidation
    {
        private IStorage storage;
        private MprlEditor.ViewModel.MainViewModel mainVM;

        public ImportContainersFromCSVCommand(IStorage storage, MprlEditor.ViewModel.MainViewModel mainVM)
          : base()
        {
            this.storage = storage;
            this.mainVM = mainVM;
        }

        public override void Execute(object parameter)
        {
            if (!ImporterCSV.ImportContainer(storage))
            {
                MessageBox.Show(Resources.ImportNotSuccess);
            }

            // The view is regenerated even after a failed import, with null passed as the table
            // description.
            mainVM.RegenerateView(null);
        }
    }
}
