using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// SpecialProviderDefault's rows for FI.
    /// </summary>
    internal class SpecialProviderCountry5 : SpecialProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.FI;
    }
}
