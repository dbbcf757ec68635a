/*
 * Design set kinds with fixed integer values, from Private = 0 to Public = 3.
 */
namespace PrideZa.ConDesignProposer.Common
{
    public enum ConDesignSetType
    {
        Private = 0,
        Idea = 1,
        Company = 2,
        Public = 3
    }
}
