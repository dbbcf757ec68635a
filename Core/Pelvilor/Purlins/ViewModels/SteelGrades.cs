using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// The steel grades of the purlins: a country's default is the yield strength (Pa) of its Z profile
    /// catalogue, which the options dialog edits (SetMaterial).
    /// </summary>
    public static class SteelGrades
    {
        public static double GetDefault(CountryCode countryCode) => ProfilesZ.GetInstance(countryCode).Fy;
    }
}
