using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// The roof ULS and SLS combinations that the country's base provider gives, each
    /// coefficient i standing for load case (TypeOfLoadCase)i.
    /// </summary>
    internal static class BaseCombinations
    {
        internal static IList<CombinationCritical> GetRoofCombinations(CountryCode countryCode)
        {
            var provider = CombiProvider.CreateBaseProvider(countryCode);
            var settings = new CombiProvider.CombiSettings { LoadSituation = LoadSituationType.UDP };
            return provider.GetUlsCombinations(settings).Concat(provider.GetSlsCombinations(settings))
                .Select((combination, i) => new CombinationCritical
                {
                    Id = i,
                    Index = i,
                    CombinationType = combination.CombinationType,
                    LoadSituation = combination.LoadSituation,
                    LoadCase = combination.Coeffs.Select((coeff, lc) => new LoadCaseCalc { TypeOfLoadCase = (TypeOfLoadCase)lc, Coeff = coeff }).ToList()
                }).ToList();
        }
    }
}
