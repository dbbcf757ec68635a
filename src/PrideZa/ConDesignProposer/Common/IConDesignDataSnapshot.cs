/*
 * Getter-only pair of lists that holds design sets and design items together.
 */
using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
    public interface IConDesignDataSnapshot
    {
        IList<ConDesignSet> DesignSets { get; }

        IList<ConDesignItem> DesignItems { get; }
    }
}
