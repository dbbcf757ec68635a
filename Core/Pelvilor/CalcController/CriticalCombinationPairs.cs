using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;

namespace Pelvilor.CalcController
{
    /// <summary>
    /// Critical combinations of a member loaded in two axes (a side rail: cladding weight in Z, wind
    /// in Y): one pair per combination, Item1 in the combination's vertical load situation and Item2
    /// in its horizontal one (the vertical one when none is set), both with the load-case factors
    /// that CalculationController.GetCriticalCombinations gives.
    /// </summary>
    public static class CriticalCombinationPairs
    {
        public static IList<(CombinationCritical, CombinationCritical)> GetCriticalCombinations(this IList<Combination> combinations, CountryCode countryCode, CombinationStructure structure, IList<LoadCase> loadCases)
        {
            var vertical = CalculationController.GetCriticalCombinations(countryCode, structure, combinations, loadCases);
            var horizontal = CalculationController.GetCriticalCombinations(countryCode, structure, combinations, loadCases);
            for (int i = 0; i < horizontal.Count; i++)
            {
                horizontal[i].LoadSituation = combinations[i].LoadSituationHorizontal ?? horizontal[i].LoadSituation;
            }
            return vertical.Zip(horizontal, (z, y) => (z, y)).ToList();
        }
    }
}
