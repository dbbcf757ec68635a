using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// BaseProviderDefault's rows for SE.
    /// </summary>
    internal class BaseProviderCountry6 : BaseProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.SE;
    }
}
