using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.QuaroMex.Calculators.ConcreteBlock
{
    /// <summary>
    /// A Interface for calculating concrete block factors.
    /// </summary>
    public interface IConcreteBlockCalculatorIS
    {
        /// <summary>
        /// Gets the factors.
        /// </summary>
        /// <param name="ctx">The concrete block check data.</param>
        /// <param name="steelSettings">The steel settings.</param>
        void GetFactors(ConcreteBlockCheckResDataExt ctx, SteelIND steelSettings);

        /// <summary>
        /// Calculate the concrete block average stress.
        /// </summary>
        /// <param name="ctx">The concrete block check data.</param>
        void CalculateConcreteBlockAverageStress(ConcreteBlockCheckResDataExt ctx);

        /// <summary>
        /// Calculate the concrete block compressive resistance.
        /// </summary>
        /// <param name="ctx">The concrete block check data.</param>
        void CalculateConcreteBlockCompressiveResistance(ConcreteBlockCheckResDataExt ctx);
    }
}
