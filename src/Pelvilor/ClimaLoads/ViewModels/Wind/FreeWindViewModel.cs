/*
 * Defines two wind view-model enums, ActionType and NavigatorAction; their members take implicit
 * integer values from zero in declaration order.
 */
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

    public enum NavigatorAction
    {
        CommonDataInput,
        RoofType,
        MultiSpanRoofType,
        RoofDataInput,
        RoofCpi,
        RoofW10
    }
}
