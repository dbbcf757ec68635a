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
        Apply,
        CheckRuction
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

    public partial class SnowViewModel
    {
        /// <summary>
        /// A purlin row picked in the results: SelectedIndex takes its one-based place among the
        /// rows (0 when no row stands at that distance).
        /// </summary>
        public void SelectPurlin(double distance)
        {
            SelectedIndex = (_snowLoadResultsPermAcc?.PurlinsSnowResult.FindIndex(p => p.Distance == distance) ?? -1) + 1;
        }
    }
}
