using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// BaseProviderDefault's rows for RO.
    /// </summary>
    internal class BaseProviderCountry3 : BaseProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.RO;
    }
}
