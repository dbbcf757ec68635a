using System.Collections.Generic;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Checks.Services
{
    /// <summary>
    /// The critical combinations under the name VariableSpanController's and the eaves' lines give
    /// them; CalculationController.GetCriticalCombinations builds them.
    /// </summary>
    public static class CombinationCriticalHelper
    {
        public static IList<CombinationCritical> GetCriticalCombinations(CountryCode countryCode, CombinationStructure structure, IList<Combination> combinations, IList<LoadCase> loadCases)
            => CalculationController.GetCriticalCombinations(countryCode, structure, combinations, loadCases);
    }
}
