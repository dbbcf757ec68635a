using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// AlternateProviderDefault's rows for FI.
    /// </summary>
    internal class AlternateProviderCountry5 : AlternateProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.FI;
    }
}
