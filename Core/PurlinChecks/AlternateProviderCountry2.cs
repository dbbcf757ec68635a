using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// AlternateProviderDefault's rows for PL.
    /// </summary>
    internal class AlternateProviderCountry2 : AlternateProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.PL;
    }
}
