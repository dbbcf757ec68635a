using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// AlternateProviderDefault's rows for SE.
    /// </summary>
    internal class AlternateProviderCountry6 : AlternateProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.SE;
    }
}
