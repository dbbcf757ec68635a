using Prism.Commands;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Common;
using Prism.Events;
using Pelvilor.DataModel.Snow;
using Pelvilor.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    /// <summary>
    /// ViewModels.Wind declares another ActionType with different members, so a file importing both
    /// namespaces must qualify the name.
    /// </summary>
    public enum ActionType
    {
        Calculate,
        ChangeView,
        Apply
    }
    /// <summary>
    /// Same members in the same order as the wind ActionType, so their numeric values line up.
    /// </summary>
    public enum ActionTypeSnow
    {
        Calculate,
        ChangeView,
        Print,
        ShelterSettings,
        Confirm,
        ConfirmCross
    }
    public enum AccidentalDriftsDrawing
    {
        Acc1,
        Acc2
    }
}
