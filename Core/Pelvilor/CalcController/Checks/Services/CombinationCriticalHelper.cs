using System.Collections.Generic;
using System.Linq;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Checks.Services
{
    /// <summary>
    /// Turns the user's combinations into the critical combinations that the checks run through:
    /// each used combination of the structure, with the coefficient of every load case in it.
    /// </summary>
    public static class CombinationCriticalHelper
    {
        public static IList<CombinationCritical> GetCriticalCombinations(CountryCode countryCode, CombinationStructure structure, IList<Combination> combinations, IList<LoadCase> loadCases)
        {
            return combinations.Where(c => c.IsCombinationUsed && (c.CombinationStructure == 0 || (c.CombinationStructure & structure) != 0))
                .Select((c, i) => new CombinationCritical
                {
                    Id = c.Id,
                    Index = i,
                    Name = c.Name,
                    Description = c.Description,
                    CombinationFormula = c.CombinationFormula,
                    CombinationType = c.CombinationType,
                    LoadSituation = c.LoadSituation ?? default,
                    DeflectionDirection = c.DeflectionDirection,
                    LoadCase = c.LoadCases.Select(l => new LoadCaseCalc { TypeOfLoadCase = l.TypeOfLoadCase, Coeff = GetCoefficient(l, (c.UserLoadCases ?? loadCases.ToList()).FirstOrDefault(lc => lc.TypeOfLoadCase == l.TypeOfLoadCase)) }).ToList()
                }).ToList();
        }

        /// <summary>
        /// The product of the factors that the load case's Multiply flags name; zero gives 0, a
        /// load case that the list does not hold counts with 1.
        /// </summary>
        internal static double GetCoefficient(LoadCaseInCombination inCombination, LoadCase loadCase)
        {
            var multiply = inCombination.Multiply;
            if (multiply.HasFlag(Multiply.zero)) return 0;
            if (loadCase == null) return 1;
            double coeff = multiply.HasFlag(Multiply.gamma) && !multiply.HasFlag(Multiply.OneFactor) ? loadCase.Gamma : 1;
            if (multiply.HasFlag(Multiply.ξ)) coeff *= loadCase.ξ;
            if (multiply.HasFlag(Multiply.psi0)) coeff *= loadCase.Psi0;
            if (multiply.HasFlag(Multiply.psi1)) coeff *= loadCase.Psi1;
            if (multiply.HasFlag(Multiply.psi2)) coeff *= loadCase.Psi2;
            return coeff;
        }
    }
}
