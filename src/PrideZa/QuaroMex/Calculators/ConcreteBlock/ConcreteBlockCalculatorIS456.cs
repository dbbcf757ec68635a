using PrideZa.ConnectionCheck;
using System;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

namespace PrideZa.QuaroMex.Calculators.ConcreteBlock
{
    /// <summary>
    /// Calculator for concrete block for IS 456 standard
    /// </summary>
    internal class ConcreteBlockCalculatorIS456 : IConcreteBlockCalculatorIS
    {
        /// <summary>
        /// Calculates the concrete block average stress.
        /// </summary>
        /// <param name="ctx">The CTX.</param>
        public void CalculateConcreteBlockAverageStress(ConcreteBlockCheckResDataExt ctx)
        {
            // This uses the stress area, not the supporting area.
            ctx.AverageStress = ctx.Nsd / ctx.Aeff2;
        }

        /// <summary>
        /// Calculates the concrete block compressive resistance.
        /// </summary>
        /// <param name="ctx">The CTX.</param>
        public void CalculateConcreteBlockCompressiveResistance(ConcreteBlockCheckResDataExt ctx)
        {
            // The enhancement is capped at 2. For example, supporting and stress areas in a ratio
            // of 9 give sqrt = 3, capped to 2, so the strength is 0.9 fck.
            ctx.CrtBearingStrength = 0.45 * ctx.Fck * Math.Min(Math.Sqrt(ctx.Aeff / ctx.Aeff2), 2);
        }

        /// <summary>
        /// There is intentionally nothing to load, because this formula uses no partial factor.
        /// </summary>
        public void GetFactors(ConcreteBlockCheckResDataExt ctx, SteelIND steelSettings)
        {
        }
    }
}
