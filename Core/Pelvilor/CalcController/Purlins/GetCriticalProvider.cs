using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// The critical combinations of a member loaded both ways (the eaves beam).
    /// </summary>
    public static class GetCriticalProvider
    {
        /// <summary>
        /// Pairs of the vertical (Z) and the horizontal (Y) reading of each critical combination
        /// (CalculationController.GetCriticalCombinations): the same load cases, with the combination's horizontal load
        /// situation for Y, its vertical one when it has none.
        /// </summary>
        public static IList<(CombinationCritical Z, CombinationCritical Y)> GetEavesCriticalLoadCombination(CountryCode countryCode,
            CombinationStructure structure, IList<Combination> combinations, IList<LoadCase> loadCases)
        {
            var horizontal = combinations.Select(c => new Combination
            {
                Id = c.Id, Index = c.Index, Name = c.Name, Description = c.Description, CombinationFormula = c.CombinationFormula,
                LoadCases = c.LoadCases, CombinationType = c.CombinationType, LoadSituation = c.LoadSituationHorizontal ?? c.LoadSituation,
                CombinationStructure = c.CombinationStructure, DeflectionDirection = c.DeflectionDirection, UserLoadCases = c.UserLoadCases,
                IsCombinationUsed = c.IsCombinationUsed, CombiInfo = c.CombiInfo
            }).ToList();
            return CalculationController.GetCriticalCombinations(countryCode, structure, combinations, loadCases)
                .Zip(CalculationController.GetCriticalCombinations(countryCode, structure, horizontal, loadCases))
                .ToList();
        }
    }
}
