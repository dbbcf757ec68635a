namespace Pelvilor.Common
{
    /// <summary>
    /// Combination settings that go with a logged calculation event: the formula article, the
    /// user-combination flag and the single-storey flag.
    /// </summary>
    public class CLogEventInformationCombination
    {
        public bool CombiSingleStoreySK { get; set; }

        public string CombiArticle { get; set; }

        public bool UserCombinations { get; set; }
    }
}
