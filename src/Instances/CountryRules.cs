/*
 * Static checks on a CountryCode: two predicates test for At and DE, and two visibility helpers
 * pass the caller's visibility through only for those codes.
 */
using Pelvilor.DataModel;

namespace Instances
{
	internal static class CountryRules
	{
		public static bool IsCountryFiveOrSix(CountryCode countryCode) => countryCode == CountryCode.At || countryCode == CountryCode.DE;

		public static bool IsNotCountryFive(CountryCode countryCode) => countryCode != CountryCode.DE;

		/// <summary>
		/// Any other country gives Visible, so a Collapsed argument with a code outside At and DE
		/// returns Visible.
		/// </summary>
		public static System.Windows.Visibility ResolveVisibility(CountryCode countryCode, System.Windows.Visibility visibility) => countryCode == CountryCode.At || countryCode == CountryCode.DE ? visibility : System.Windows.Visibility.Visible;

		public static System.Windows.Visibility ResolveVisibilityFallback(CountryCode countryCode, System.Windows.Visibility visibility) => countryCode == CountryCode.At || countryCode == CountryCode.DE ? visibility : System.Windows.Visibility.Visible;
	}
}
