using System;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind.BR
{
    /// <summary>
    /// BR duopitch roof, simplified model: one dynamic pressure for the whole roof, the larger of
    /// the two wind directions.
    /// </summary>
    public class WindCalcDuopitchPositiveSimple : WindCalcDuopitchPositive
    {
        protected override double DynamicPressure(WindLoad model, bool alongRidge) => Math.Max(model.DynamicWindPressureq0Roof, model.DynamicWindPressureq90Roof);
    }
}
