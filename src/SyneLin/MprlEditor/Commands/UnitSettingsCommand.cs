/*
 * Opens the units dialog, built with two null arguments, as a modal window and returns once the
 * user closes it.
 */
using PrideZa.Mvvm.Command;
using CI.Units;
using SyneLin.WsBase.Settings;
using System.Collections.Generic;
using System.Windows;

namespace SyneLin.MprlEditor.Commands;
internal class UnitSettingsCommand : CommandBaseWithValidation
{
    public override void Execute(object parameter)
    {
        WsUnitsDlg dlg = new(null, null);
        Window w = dlg;

        w.ShowDialog();
    }
}
