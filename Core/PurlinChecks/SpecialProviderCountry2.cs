using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// SpecialProviderDefault's rows for PL.
    /// </summary>
    internal class SpecialProviderCountry2 : SpecialProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.PL;
    }
}
