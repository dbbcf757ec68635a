/*
 * Three-way filter switch: ignore a feature, require it, or forbid it.
 */
namespace PrideZa.ConDesignProposer.Common
{
    public enum TripleStateButton
    {
        Ignore = 0,
        Must = 1,
        MustNot = 2
    }
}
