using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// AlternateProviderDefault's rows for RO.
    /// </summary>
    internal class AlternateProviderCountry3 : AlternateProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.RO;
    }
}
