/*
 * Keeps one shared ProfilesZ, built by Initialize for the last requested country code and rebuilt
 * when the code changes or Reset clears it.
 */
namespace Pelvilor.DataModel.Profiles
{
    public sealed partial class ProfilesZ : Profiles
    {
        private static CountryCode currentCountryCode;
        private static ProfilesZ    instance;

        private ProfilesZ() { }

        public static ProfilesZ GetInstance(CountryCode countryCode)
        {
            // Switching countries replaces the shared object, while callers holding the earlier
            // one keep it.
            if (instance == null || currentCountryCode != countryCode)
            {
                currentCountryCode  = countryCode;

                instance            = new ProfilesZ();

                Initialize(countryCode, instance);
            }

            return instance;
        }

        public static void Reset()
        {
            instance = null;
        }
    }
}
