using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// RoofProviderDefault's rows for SK.
    /// </summary>
    internal class RoofProviderCountry1 : RoofProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.SK;
    }
}
