using System;
using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel;

namespace PurlinChecks
{
    internal class CombinationFactory
    {
        internal virtual CombinationsAndLoadCases BuildCombinations(CountryCode countryCode, LoadCaseSettings loadCaseSettings, CombinationStructure combinationStructure, CombinationsFormula combinationsFormula, Boolean isSnowExtended)
        {
            return null;
        }

        /// <summary>
        /// CZ, FR, PL, SK, HU and DE all get CombinationsBuilder; LU gets
        /// StandardCombinationProvider.
        /// </summary>
        public static CombinationFactory ForCountry(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.CZ:
                case CountryCode.FR:
                case CountryCode.PL:
                case CountryCode.SK:
                    return new CombinationsBuilder();
                case CountryCode.HU:
                    return new CombinationsBuilder();
                case CountryCode.DE:
                    return new CombinationsBuilder();
                case CountryCode.LU:
                    return new StandardCombinationProvider();
                // RU throws, while any country not listed returns null, so callers must handle
                // both outcomes.
                case CountryCode.RU:
                    throw new NotImplementedException();
            }

            return null;
        }
    }
}
