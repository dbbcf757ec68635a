using Prism.Commands;
using Pelvilor.ClimaLoads.EventsPayloads;
using Pelvilor.Common.CommonMethods.ProfilceprifMediator;
using Prism.Events;
using Pelvilor.ClimaLoads.ViewModels.Common;
using Pelvilor.DataModel.Common.Settings;
using Pelvilor.DataModel.Wind.WallData;
using Pelvilor.ClimaLoads.Services.ClimaGeometry;
using Pelvilor.ClimaLoads.Services.ClimaGeometry.Models;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.DataModel.Common;
using Pelvilor.Resources;
using Pelvilor.Common.Settings;
using System.Windows.Controls;
using Pelvilor.Common.Geometry.CrossSection.Polygonal;
using Pelvilor.DataModel.Section;
using System.Windows;
using ProfilConstants = Pelvilor.Common.ProfilConstants;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    /// <summary>
    /// Calculate (0) and ChangeView (1) match Snow.ActionType, but value 2 is Print here and Apply
    /// there, so casting between the two by number mixes them up.
    /// </summary>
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
