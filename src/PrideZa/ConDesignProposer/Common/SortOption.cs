/*
 * Result ordering choices, with Relevancy = 0 as the enum default.
 */
namespace PrideZa.ConDesignProposer.Common
{

    public enum SortOption
    {
        Relevancy = 0,
        Popularity = 1
    }
}
