using Pelvilor.DataModel;

namespace Pelvilor.CalcController.Combinations
{
    /// <summary>
    /// Picks the load case generator of a country: the Czech and Polish sets have their own,
    /// every other country takes the European one.
    /// </summary>
    public static class LoadCaseGeneratorFabric
    {
        public static LoadCaseGenerator GetLoadCaseGenerator(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.CZ:
                    return new LoadCaseGeneratorCZ();
                case CountryCode.PL:
                    return new LoadCaseGeneratorPL();
                default:
                    return new LoadCaseGeneratorCEN();
            }
        }
    }
}
