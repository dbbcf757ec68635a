/*
 * Lists the wind module's actions: calculate, change view, print, shelter settings and two confirm
 * actions.
 */
using Prism.Commands;
using Prism.Events;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Resources;
using System.Windows.Controls;
using System.Windows;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public enum ActionType
    {
        Calculate,
        ChangeView,
        Print,
        ShelterSettings,
        Confirm,
        ConfirmCross
    }
}
