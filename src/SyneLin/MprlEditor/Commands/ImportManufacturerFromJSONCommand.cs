/*
 * Imports a manufacturer from a JSON file, reloads the storage, regenerates the view on the
 * returned table description and reports success in a message box. A validation failure caused by
 * a document version mismatch is shown with the file's version and the required version. Any other
 * exception is reported as invalid data. Every outcome is logged at information level.
 */
using System;
using System.Linq;
using System.Windows;
using FluentValidation;
using FluentValidation.Results;
using System.Windows.Forms;
using SyneLin.MprlClient.Properties;
using SyneLin.MprlEditor.Util;
using SyneLin.MprlModel;
using PrideZa.Diagnostics;
using PrideZa.Mvvm;
using PrideZa.Mvvm.Command;
using PrideZa.MprlModelManufacturers;

namespace SyneLin.MprlEditor.Commands
{
    public class ImportManufacturerFromJSONCommand : CommandBaseWithValidation
    {
        private IStorage storage;
        private MprlEditor.ViewModel.MainViewModel mainVM;
        private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("mprl.editor.importanufacturercommand");

        public ImportManufacturerFromJSONCommand(IStorage storage, MprlEditor.ViewModel.MainViewModel mainVM)
          : base()
        {
            this.storage = storage;
            this.mainVM = mainVM;
        }

        public override void Execute(object parameter)
        {
            try
            {
                DatabaseTableDescription tag = ImporterJSON.ImportManufacturerFromFile();
                // The storage is reloaded before the view is regenerated so that the regenerated
                // view is built from the reloaded storage.
                storage.Load();
                mainVM.RegenerateView(tag);
                logger.LogInformation("File was successfully imported");
                System.Windows.Forms.MessageBox.Show(Resources.ImportSuccess);
            }
            catch (ValidationException ex) when (GetDocumentVersionMismatchError(ex) is not null)
            {
                logger.LogInformation("Document version does not match with required version", ex);
                System.Windows.Forms.MessageBox.Show(GetDocumentVersionMismatchErrorMessage(ex));
            }
            catch (Exception ex2)
            {
                logger.LogInformation("Cannot deserialize JSON", ex2);
                System.Windows.Forms.MessageBox.Show(Resources.ImportInvalidData);
            }
        }

        /// <summary>
        /// The filter guarantees the failure exists here; with a file version of 1 and a required
        /// version of 2, the resource message is formatted with 1 and then 2.
        /// </summary>
        private static string GetDocumentVersionMismatchErrorMessage(ValidationException e)
        {
            ValidationFailure documentVersionMismatchError = GetDocumentVersionMismatchError(e);
            var values = documentVersionMismatchError.FormattedMessagePlaceholderValues;
            object currentVersion = values["PropertyValue"];
            object requiredVersion = values["ComparisonValue"];
            return string.Format(Resources.ImportDocumentVersionMismatch, currentVersion, requiredVersion);
        }

        /// <summary>
        /// A mismatch is a failure with error code EqualValidator on the DocumentVersion property;
        /// FirstOrDefault returns null when there is none, and that null is what the filter tests.
        /// </summary>
        private static ValidationFailure GetDocumentVersionMismatchError(ValidationException e)
        {
            return e.Errors.FirstOrDefault(
                error => error.ErrorCode == "EqualValidator" &&
                         error.PropertyName == nameof(ImportFile.DocumentVersion));
        }
    }
}
