using System.Linq;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind.BR
{
    /// <summary>
    /// BR duopitch roof, full model: the duopitch zones with their coefficients by pitch
    /// (WindCalcSaddleRoof), loaded by the dynamic pressure of their wind: F to J across the ridge
    /// (q0), the zones along the ridge (q90).
    /// </summary>
    public class WindCalcDuopitchPositive : WindCalcSaddleRoof
    {
        public override void CalulateW10(ref WindLoad model)
        {
            CalulateW10BR(model, types.Except(crossRegions.Keys), DynamicPressure(model, false));
            CalulateW10BR(model, crossRegions.Keys, DynamicPressure(model, true));
        }

        protected virtual double DynamicPressure(WindLoad model, bool alongRidge) => alongRidge ? model.DynamicWindPressureq90Roof : model.DynamicWindPressureq0Roof;
    }
}
