using System.Collections.Generic;
using CI.StructModel.Loading;

namespace Pelvilor.CalcController.Purlins
{
    public static class CombiRuleExtensions
    {
        /// <summary>
        /// A combination rule that crosses loads: it combines more than one load case with a
        /// non-zero coefficient.
        /// </summary>
        public static bool IsLoadCrossCombination(this IList<CombiCoefficient> rule)
        {
            int count = 0;
            foreach (var coefficient in rule)
            {
                if (coefficient.LcCoeff != 0) count++;
            }
            return count > 1;
        }
    }
}
