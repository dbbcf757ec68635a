using System;
using System.Linq;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind.BR
{
    /// <summary>
    /// BR monopitch roof, simplified model: the monopitch zones (the walls aside) with their coefficients by pitch
    /// (WindCalcRackRoof), all loaded by one dynamic pressure, the larger of the two wind directions.
    /// </summary>
    public class WindCalcMonopitchSimple : WindCalcRackRoof
    {
        public override void CalulateW10(ref WindLoad model)
        {
            CalulateW10BR(model, model.RegionResults.Keys.Except(wallRegions).ToList(), Math.Max(model.DynamicWindPressureq0Roof, model.DynamicWindPressureq90Roof));
        }
    }
}
