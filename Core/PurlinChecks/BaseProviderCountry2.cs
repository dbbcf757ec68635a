using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// BaseProviderDefault's rows for PL.
    /// </summary>
    internal class BaseProviderCountry2 : BaseProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.PL;
    }
}
