using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// SpecialProviderDefault's rows for SK.
    /// </summary>
    internal class SpecialProviderCountry1 : SpecialProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.SK;
    }
}
