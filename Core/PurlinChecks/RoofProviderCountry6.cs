using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// RoofProviderDefault's rows for SE.
    /// </summary>
    internal class RoofProviderCountry6 : RoofProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.SE;
    }
}
