/*
 * Keeps a single shared ProfilesC, building a new one and running Profiles.Initialize on it
 * whenever none exists or a different country code is requested.
 */
namespace Pelvilor.DataModel.Profiles
{
    public sealed partial class ProfilesC : Profiles
    {
        private static CountryCode currentCountryCode;
        private static ProfilesC instance;

        private ProfilesC()
        {
        }

        public static ProfilesC GetInstance(CountryCode countryCode)
        {
            if (instance == null || currentCountryCode != countryCode)
            {
                currentCountryCode = countryCode;
                instance = new ProfilesC();                
                Profiles.Initialize(countryCode, instance);
            }
            return instance;
        }

        public static void Reset()
        {
            // currentCountryCode is left as is, but the null instance still forces a rebuild on
            // the next GetInstance call, even for the same code.
            instance = null;
        }
    }
}
