using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Turns a member's saved combinations into the combinations that the checks evaluate: each used
    /// combination with the coefficient of every load case that the combination (or its own user
    /// load cases) defines, multiplied as the combination asks (CombinationCriticalHelper.Multiply).
    /// The saved combinations are those of the member's structure already; the structure is taken by
    /// the signature only.
    /// </summary>
    public static class GetCriticalProvider
    {
        public static IList<CombinationCritical> GetCriticalLoadCombination(CountryCode countryCode, CombinationStructure structure,
            IList<Combination> combinations, IList<LoadCase> loadCases)
        {
            return combinations.Where(c => c.IsCombinationUsed).Select(c => ToCritical(c, c.LoadSituation, countryCode, loadCases)).ToList();
        }

        /// <summary>
        /// Pairs of the vertical (Z) and the horizontal (Y) reading of each used combination: the same
        /// load cases, with the combination's horizontal load situation for Y (its vertical one when it
        /// has none).
        /// </summary>
        public static IList<(CombinationCritical Z, CombinationCritical Y)> GetEavesCriticalLoadCombination(CountryCode countryCode,
            CombinationStructure structure, IList<Combination> combinations, IList<LoadCase> loadCases)
        {
            return combinations.Where(c => c.IsCombinationUsed)
                .Select(c => (ToCritical(c, c.LoadSituation, countryCode, loadCases), ToCritical(c, c.LoadSituationHorizontal ?? c.LoadSituation, countryCode, loadCases)))
                .ToList();
        }

        private static CombinationCritical ToCritical(Combination combination, LoadSituationType? situation, CountryCode countryCode, IList<LoadCase> loadCases)
        {
            var cases = combination.UserLoadCases ?? loadCases;
            return new CombinationCritical
            {
                Id = combination.Id,
                Index = combination.Index,
                Name = combination.Name,
                Description = combination.Description,
                CombinationFormula = combination.CombinationFormula,
                CombinationType = combination.CombinationType,
                LoadSituation = situation ?? LoadSituationType.All,
                DeflectionDirection = combination.DeflectionDirection,
                LoadCase = combination.LoadCases
                    .Select(lc => (lc, loadCase: cases.FirstOrDefault(l => l.TypeOfLoadCase == lc.TypeOfLoadCase)))
                    .Where(x => x.loadCase != null)
                    .Select(x => new LoadCaseCalc { TypeOfLoadCase = x.lc.TypeOfLoadCase, Coeff = x.loadCase.Multiply(x.lc.Multiply, combination, countryCode) })
                    .ToList()
            };
        }
    }
}
