using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// RoofProviderDefault's rows for PL.
    /// </summary>
    internal class RoofProviderCountry2 : RoofProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.PL;
    }
}
