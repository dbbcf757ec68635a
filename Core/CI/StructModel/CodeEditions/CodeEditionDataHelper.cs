using SyneLin.WsLibCssService;

namespace CI.StructModel.CodeEditions
{
    /// <summary>
    /// Tells whether code editions fit a design code: the American code takes an American
    /// steel edition, the Canadian one a Canadian edition, every other code no steel edition.
    /// </summary>
    public static class CodeEditionDataHelper
    {
        public static bool AreValid(CodeEditionData codeEditionData, CodeType codeType)
        {
            if (codeEditionData == null)
            {
                return false;
            }

            SteelCodeEdition edition = codeEditionData.SteelEdition;
            switch (codeType)
            {
                case CodeType.AISC:
                    return edition.IsLRFD() || edition.IsASD();
                case CodeType.CSA:
                    return edition == SteelCodeEdition.CanadianS16 || edition == SteelCodeEdition.CanadianS16Supp1;
                default:
                    return edition == SteelCodeEdition.None;
            }
        }
    }
}
