using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// SpecialProviderDefault's rows for SE.
    /// </summary>
    internal class SpecialProviderCountry6 : SpecialProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.SE;
    }
}
