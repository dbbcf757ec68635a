using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// RoofProviderDefault's rows for RO.
    /// </summary>
    internal class RoofProviderCountry3 : RoofProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.RO;
    }
}
