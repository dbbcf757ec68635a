using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// SpecialProviderDefault's rows for RO.
    /// </summary>
    internal class SpecialProviderCountry3 : SpecialProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.RO;
    }
}
