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
        /// CZ, FR, PL, SK, HU, DE and the European default CEN all get CombinationsBuilder (the
        /// EN 1990 set over LoadCaseGeneratorCEN's cases); LU gets StandardCombinationProvider.
        /// </summary>
        public static CombinationFactory ForCountry(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.CZ:
                case CountryCode.FR:
                case CountryCode.PL:
                case CountryCode.SK:
                case CountryCode.CEN:
                    return new CombinationsBuilder();
                case CountryCode.HU:
                    return new CombinationsBuilder();
                case CountryCode.DE:
                    return new CombinationsBuilder();
                case CountryCode.LU:
                    return new StandardCombinationProvider();
                // RU throws; a country not listed returns null.
                case CountryCode.RU:
                    throw new NotImplementedException();
            }

            return null;
        }
    }
}
