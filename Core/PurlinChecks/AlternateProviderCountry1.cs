using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// AlternateProviderDefault's rows for SK.
    /// </summary>
    internal class AlternateProviderCountry1 : AlternateProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.SK;
    }
}
