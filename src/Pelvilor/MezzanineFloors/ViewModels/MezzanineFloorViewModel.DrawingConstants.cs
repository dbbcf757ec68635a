using Pelvilor.Common;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.MezzanineFloors.LoadForces;
using Pelvilor.Resources.Properties;
using Prism.Commands;
using Prism.Events;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Pelvilor.MezzanineFloors.ViewModels
{
    public partial class MezzanineFloorViewModel : ModuleViewModel<DataModel.MezzanineFloors.MezzanineFloorsData>
    {
        /// <summary>
        /// All sizes are in metres; the mm values are divided by 1000.
        /// </summary>
        protected const double WasherOuterDiameter = 30.0 / 1000;
        protected const double BoltDiameter = 16.0 / 1000;
        protected const double StrutHolderDiameter = 100.0 / 1000;
        protected const double StrutHolderThickness = 20.0 / 1000;
        protected const int FontSizeDetail = 10;
        protected const int FontSizeWhole = 12;
        private const double MinDistBetweenBeams = 300.0 / 1000;   // min 300 mm

        // About notches - moves of bolts from the center of beams. Note: Measured drawings and Pelvilor helps are different.
        private const double BoltShiftWithNotchX = 2.0 / 1000; // distance from middle of connecting beam when cropped.
        private const double BoltToCleatEdgeDist = 25.0 / 1000;
        private const double BoltToBeamEdgeDist = 35.0 / 1000;

        public const double DefaultSs = 50.0 / 1000; // 50 mm
        /// <summary>
        /// Used as a lookup key; the cross-section takes the closest profile that is equal or
        /// larger.
        /// </summary>
        private const string DefaultBeamProfileNameString = "232M23";
    }
}
