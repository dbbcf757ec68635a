/*
 * Clause values Must, MustNot and Should, with None = 0 as the enum default.
 */
using System.ComponentModel.DataAnnotations;

namespace PrideZa.ConDesignProposer.Common
{
    public enum FeatureClauses
    {
        None = 0,
        Must = 1,
        MustNot = 2,
        Should = 3,
    }
}
