using System.Collections.Generic;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind.BR
{
    /// <summary>
    /// BR duopitch canopy: the net coefficients Cp,net of the duopitch canopy (WindCalcSaddleShed),
    /// loaded by the dynamic pressure of the wind across the ridge: W10 = q0 Cp,net in N/m2.
    /// </summary>
    public class WindCalcDuopitchCanopy : WindCalcSaddleShed
    {
        public override void CalulateW10(ref WindLoad model)
        {
            foreach (KeyValuePair<TypeRegion, WLTRegionResult> region in model.RegionResults)
                region.Value.W10 = model.DynamicWindPressureq0Roof * region.Value.Cpnet * 1000;
        }
    }
}
