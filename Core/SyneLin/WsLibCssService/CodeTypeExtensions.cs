namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// A design code's name as the project's summary shows it: the American code with its edition
    /// and design method (AmericanSubcode), the others by their short names.
    /// </summary>
    public static class CodeTypeExtensions
    {
        public static string GetCodeName(this CodeType code, AmericanSubcode subcode)
        {
            switch (code)
            {
                case CodeType.AISC:
                    switch (subcode)
                    {
                        case AmericanSubcode.AISC_10: return "AISC 360-16 LRFD";
                        case AmericanSubcode.AISC_16: return "AISC 360-16 ASD";
                        case AmericanSubcode.BRITISH: return "AISC 360-10 LRFD";
                        case AmericanSubcode.EUROPEAN: return "AISC 360-10 ASD";
                        default: return "AISC";
                    }

                case CodeType.CSA: return "CSA";
                case CodeType.SNIP: return "SNIP";
                case CodeType.CHN: return "GB";
                case CodeType.AS: return "AS";
                case CodeType.IND: return "IS";
                case CodeType.HK: return "HK";
                default: return "EN";
            }
        }
    }
}
