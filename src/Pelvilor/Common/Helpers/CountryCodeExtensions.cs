/*
 * Reports whether a country code is either of two enum members that are treated as the same
 * region.
 */
using Pelvilor.DataModel;

namespace Pelvilor.Common.Helpers;

public static class CountryCodeExtensions
{
    public static bool IsLatinAmer (this CountryCode countryCode)
    {
        return countryCode == CountryCode.LatinAmerican || countryCode == CountryCode.LatinAmercian;
    }
}
