/*
 * Three-way condition that is Ignore = 0 by default, or else Must or MustNot.
 */
namespace PrideZa.ConDesignProposer.Common
{
    public enum TripleState
    {
        Ignore = 0,
        Must = 1,
        MustNot = 2,
    }
}
