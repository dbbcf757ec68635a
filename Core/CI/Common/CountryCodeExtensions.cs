using SyneLin.WsLibCssService;

namespace CI.Common
{
    /// <summary>
    /// The design code of a library's country: the EN code for the European and any other country
    /// without a steel code of its own here.
    /// </summary>
    public static class CountryCodeExtensions
    {
        public static CodeType GetCodeType(this CI.CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CI.CountryCode.ACI: return CodeType.AISC;
                case CI.CountryCode.CAN: return CodeType.CSA;
                case CI.CountryCode.AUS: return CodeType.AS;
                case CI.CountryCode.RUS: return CodeType.SNIP;
                case CI.CountryCode.CHN: return CodeType.CHN;
                case CI.CountryCode.IND: return CodeType.IND;
                case CI.CountryCode.HKG: return CodeType.HK;
                default: return CodeType.EN;
            }
        }
    }
}
