using System.Linq;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind.BR
{
    /// <summary>
    /// BR duopitch roof, full model: the duopitch zones F to J with their coefficients by pitch
    /// (WindCalcSaddleRoof), loaded by the dynamic pressure of the wind across the ridge (q0).
    /// </summary>
    public class WindCalcDuopitchPositive : WindCalcSaddleRoof
    {
        public override void CalulateW10(ref WindLoad model)
        {
            CalulateW10BR(model, types, DynamicPressure(model));
        }

        protected virtual double DynamicPressure(WindLoad model) => model.DynamicWindPressureq0Roof;
    }
}
