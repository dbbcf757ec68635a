/*
 * Returns default deflection limit values keyed by country code, as pure static lookups that share
 * no state.
 */
using Prism.Events;
using Pelvilor.Common;
using Pelvilor.DataModel;

namespace Pelvilor.Purlins.ViewModels.Common
{
    public static class InitializeHelper
    {
        public static double DefaultDeflectionLimit(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.USA1:
                    return 250;
                case CountryCode.USA2:
                    return 150;
                default:
                    return 200;
            }
        }

        public static double DefaultDeflectionLimit2(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.USA1:
                    return 250;
                case CountryCode.USA2:
                    return 180;
                default:
                    // Every code reaching this branch is neither USA1 nor USA2, so the first
                    // lookup also takes its default branch and yields 200.
                    return DefaultDeflectionLimit(countryCode);
            }
        }
    }
}
