using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// BaseProviderDefault's rows for SK.
    /// </summary>
    internal class BaseProviderCountry1 : BaseProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.SK;
    }
}
