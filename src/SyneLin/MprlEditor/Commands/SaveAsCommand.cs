/*
 * Lets the user choose a new file for the storage and saves it there. The dialog opens on the
 * current path and restricts the filter to XML only for Xml and XamlUserTable storages. Cancelling
 * stops, and an existing file needs a Yes to be overwritten. The path is changed only after these
 * checks, so an abandoned save leaves it untouched.
 */
using System.IO;
using System.Windows;
using SyneLin.MprlView.CustomViews;
using SyneLin.MprlClient.ViewModel;
using SyneLin.MprlEditor.Util;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using PrideZa.Mvvm.Command;
using PrideZa.Mvvm.Messenger;
using Microsoft.Win32;
using GALVENO.UI.Common.Commands;

namespace SyneLin.MprlEditor.Commands;
internal class SaveAsCommand : CommandBaseWithValidation
{
    IStorage storage;

    public SaveAsCommand(IStorage storage)
    {
        this.storage = storage;
    }

    public override void Execute(object parameter)
    {
        SaveFileDialog sfd = new SaveFileDialog();
        sfd.FileName = storage.Path;
        sfd.CheckPathExists = true;

        if (storage.StorageType == StorageType.Xml || storage.StorageType == StorageType.XamlUserTable) //mprl
        {
            sfd.Filter = "XML file (*.xml)|*.xml";
        }

        // ShowDialog returns a nullable bool, so a null result counts as a cancel just like false.
        if (sfd.ShowDialog() != true)
            return;

        if (File.Exists(sfd.FileName))
        {
            if (MessageBox.Show(string.Format(MprlClient.Properties.Resources.OverwritteQ, sfd.FileName), MprlClient.Properties.Resources.SaveAs, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                return;
        }
        storage.Path = sfd.FileName;
        storage.Save();
    }
}
