using PrideZa.ConnectionCheck;
using System;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

namespace PrideZa.QuaroMex.Calculators.ConcreteBlock
{
    /// <summary>
    /// Calculator for concrete block for IS 800 standard
    /// </summary>
    internal class ConcreteBlockCalculatorIS800 : IConcreteBlockCalculatorIS
    {
        /// <summary>
        /// Calculates the concrete block average stress.
        /// </summary>
        /// <param name="ctx">The CTX.</param>
        public void CalculateConcreteBlockAverageStress(ConcreteBlockCheckResDataExt ctx)
        {
            // The offset is only recorded for reporting. The stress itself is taken over the
            // supporting area.
            GetAeffOffset(ctx);
            ctx.AverageStress = ctx.Nsd / ctx.Aeff;
        }

        private void GetAeffOffset(ConcreteBlockCheckResDataExt ctx)
        {
            // GammaM0 must already be set. With zero thickness or zero fy the offset is 0. For
            // example, t = 20 mm, fy = 250, fck = 25 and γ = 1.1 give 20 * sqrt(250 / 1.5 / 25 /
            // 1.1) ≈ 49 mm.
            ctx.EffAreaOffset = ctx.BasePlateThickness * Math.Sqrt(ctx.BasePlateFy / 1.5 / ctx.Fck / ctx.GammaM0_IS);
        }

        /// <summary>
        /// Calculates the concrete block compressive resistance.
        /// </summary>
        /// <param name="ctx">The CTX.</param>
        public void CalculateConcreteBlockCompressiveResistance(ConcreteBlockCheckResDataExt ctx)
        {
            ctx.CrtBearingStrength = 0.6 * ctx.Fck;
        }

        public void GetFactors(ConcreteBlockCheckResDataExt ctx, SteelIND steelSettings)
        {
            ctx.GammaM0_IS = steelSettings.Calculation.Analysis.CodeFactors.GammaM0;
        }
    }
}
