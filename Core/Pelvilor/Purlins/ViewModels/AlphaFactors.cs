using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// The alpha factor (AlphaZg) of the same-span calculation: a country's default is the one its
    /// calculation settings start with.
    /// </summary>
    public static class AlphaFactors
    {
        public static double GetDefault(CountryCode countryCode) => SameSpanDataCalculationSettings.Default.AlphaZg;
    }
}
