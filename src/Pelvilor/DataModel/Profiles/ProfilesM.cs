
/*
 * Caches one ProfilesM for the last requested country code and rebuilds it when that code changes.
 */
namespace Pelvilor.DataModel.Profiles
{
	public sealed partial class ProfilesM : Profiles
	{
		private static CountryCode currentCountryCode;
		private static ProfilesM instance = null;

		private ProfilesM()
		{

		}

		public static ProfilesM GetInstance(CountryCode countryCode)
		{
			if (instance == null || currentCountryCode != countryCode)
			{
				currentCountryCode = countryCode;
				instance = new ProfilesM();
				Profiles.Initialize(countryCode, instance);
			}
			return instance;
		}

		/// <summary>
		/// Clearing only the instance makes the next GetInstance call rebuild, even for the same
		/// country code.
		/// </summary>
		public static void Reset() => instance = null;
	}
}
