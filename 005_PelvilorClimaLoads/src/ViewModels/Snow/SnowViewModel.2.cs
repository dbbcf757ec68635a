using System.Windows;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    public enum AccidentalDriftsDrawing { Acc1, Acc2 };
    public enum ActionType { Calculate, ChangeView, Apply };
    /// <summary>
    /// Same members as the wind ActionType, but kept under a distinct name.
    /// </summary>
    public enum ActionTypeSnow { Calculate, ChangeView, Print, ShelterSettings, Confirm, ConfirmCross };
}
