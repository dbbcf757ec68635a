using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// RoofProviderDefault's rows for FI.
    /// </summary>
    internal class RoofProviderCountry5 : RoofProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.FI;
    }
}
