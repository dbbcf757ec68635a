using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// BaseProviderDefault's rows for FI.
    /// </summary>
    internal class BaseProviderCountry5 : BaseProviderDefault
    {
        public override CountryCode CountryCode => CountryCode.FI;
    }
}
