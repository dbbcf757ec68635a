using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel;
using Pelvilor.Purlins.ViewModels.Common;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// A country's design defaults that the same-span screen hands to the eaves and cantilever screens
    /// before its own values: the two deflection limits (span divisors) and the load factors, which are
    /// the roof's default combinations and load cases.
    /// </summary>
    public static class DesignDefaults
    {
        public static double[] GetDeflectionLimits(CountryCode countryCode) =>
            new[] { InitializeHelper.DefaultDeflectionLimit(countryCode), InitializeHelper.DefaultDeflectionLimit2(countryCode) };

        public static CombinationsAndLoadCases GetLoadFactors(CountryCode countryCode) =>
            CombinationGenerator.InitCombinationsAndLoadCases(countryCode, CombinationStructure.Roof);
    }
}
