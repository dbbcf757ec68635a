namespace Pelvilor.DataModel.Profiles
{
    /// <summary>
    /// Base of the catalogues whose section table comes from the spreadsheet (Cp, E, F, FU): one shared
    /// catalogue per country, rebuilt when another country is asked for. It starts empty, with the
    /// steel's E and, for the Brazilian grades, their yield strength, and is filled from the profile
    /// spreadsheet by ProfilesHelper.InitializeProfiles.
    /// </summary>
    public abstract class SpreadsheetProfiles<T> : Profiles where T : SpreadsheetProfiles<T>, new()
    {
        private static CountryCode currentCountryCode;
        private static T instance;

        public static T GetInstance(CountryCode countryCode)
        {
            if (instance == null || currentCountryCode != countryCode)
            {
                currentCountryCode = countryCode;
                instance = new T();
                Initialize(countryCode, instance);
            }
            return instance;
        }

        public static void Reset()
        {
            instance = null;
        }

        protected override void Initialize() => E = 2.1E+11;
        protected override void InitializeBrS300() { E = 2.1E+11; Fy = 3.0E+08; }
        protected override void InitializeBrS350() { E = 2.1E+11; Fy = 3.5E+08; }
        protected override void InitializeBrS400() { E = 2.1E+11; Fy = 4.0E+08; }
        protected override void InitializeBrS450() { E = 2.1E+11; Fy = 4.5E+08; }
    }
}
