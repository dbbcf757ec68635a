/*
 * Writes the injected storage to its current path by calling Save, with no dialog, check or view
 * refresh around it.
 */
using SyneLin.MprlView.CustomViews;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using PrideZa.Mvvm.Command;
using PrideZa.Mvvm.Messenger;
using GALVENO.UI.Common.Commands;

namespace SyneLin.MprlEditor.Commands;
public class SaveCommand : CommandBaseWithValidation
{
    IStorage storage;

    public SaveCommand(IStorage storage)
    {
        this.storage = storage;
    }

    public override void Execute(object parameter)
    {
        storage.Save();
    }
}
