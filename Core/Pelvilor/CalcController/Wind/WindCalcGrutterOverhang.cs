using System.Windows.Controls;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Gutter-overhang calculator of the wind view model, pointed at the shared wind load: the
    /// overhang's pressures and its floor plans.
    /// </summary>
    public class WindCalcGrutterOverhang : WindCalcBase
    {
        /// <summary>
        /// The overhang takes the roof's Cpe10 values and the internal suction below it.
        /// </summary>
        public void Calulate()
        {
            var model = Model;
            model = PrepareToCalculate(model);
            CalulateCpe10(ref model);
            Model = model;
        }

        public Canvas FloorPlanGutterOverhang(bool withOverhang) => ZoneFloorPlanGutterOverhang(null, ZoneTypes.None, withOverhang);

        public Canvas FloorPlanGutterOverhangBackSide(bool withOverhang) => GetZoneModelCross(null, Model, ZoneTypes.None, ViewState.WindModule);

        public Canvas CanvasGutterOverhang() => GetModel(Model, TypeModelLegend.CPE10);

        public void CalulateEvlatra(ref WindLoad model, bool withOverhang) => base.CalulateEvlatra(ref model);
    }
}
