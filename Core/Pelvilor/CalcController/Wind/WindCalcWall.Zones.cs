using System.Windows.Controls;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind
{
    public partial class WindCalcWall
    {
        /// <summary>
        /// The wall zones of the wind load, as the view model shows them beside the rotated ones.
        /// </summary>
        public Canvas GetZoneModel(WindLoad model) => GetZoneModel(null, model, ZoneTypes.None, ViewState.WindModule);

        public Canvas GetZoneModelCross(WindLoad model) => GetZoneModelCross(null, model, ZoneTypes.None, ViewState.WindModule);
    }
}
