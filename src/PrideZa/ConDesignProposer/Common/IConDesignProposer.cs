using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConDesignProposer.Common
{
    public interface IConDesignProposer
    {
        /// <summary>
        /// Proposes items from current data 'snapshot'.
        /// </summary>
        /// <param name="filter">Filtering parameters.</param>
        /// <param name="conDesignSetTypeProvider">Provider of types of design sets.</param>
        /// <returns>List of proposed items.</returns>
        IEnumerable<IConDesignItem> ProposeItems(ProposalFilteringOptions filter, Func<Guid, ConDesignSetType> conDesignSetTypeProvider = null);

        /// <summary>
        /// Filters a list of proposed items
        /// </summary>
        /// <param name="proposedItems">Items to filter.</param>
        /// <param name="filter">Filtering parameters.</param>
        /// <param name="conDesignSetTypeProvider">Provider of types of design sets.</param>
        IEnumerable<IConDesignItem> FilterItems(IEnumerable<IConDesignItem> proposedItems, ProposalFilteringOptions filter, Func<Guid, ConDesignSetType> conDesignSetTypeProvider = null);

        /// <summary>
        /// Organizes proposed items by their type.
        /// </summary>
        /// <param name="items">List of design items.</param>
        /// <param name="filter">Filtering parameters.</param>
        /// <returns>List of proposed items.</returns>
        IEnumerable<IConDesignItem> OrderItemsByTypologyRelevance(IEnumerable<IConDesignItem> items, ProposalFilteringOptions filter);

        /// <summary>
        /// Provides all available design sets.
        /// </summary>
        /// <returns>IQueryable of design sets.</returns>
        IQueryable<ConDesignSet> ProposeDesignSets();

        /// <summary>
        /// Gets design set along with items.
        /// </summary>
        /// <param name="id">Design set's id.</param>
        ConDesignSet GetDesignSet(Guid id);
    }
}
