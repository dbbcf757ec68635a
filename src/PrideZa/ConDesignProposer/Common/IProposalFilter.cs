/*
 * Filtering contract in which FilterItems filters a sequence and FilterItem decides one item; both
 * take a callback for messages about reasons.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
    public interface IProposalFilter
    {
        /// <summary>
        /// Logging callback that takes a message and a variable number of property values.
        /// </summary>
        delegate void LogMessage(string message, params object[] propertyValues);

        IEnumerable<IConDesignItem> FilterItems(IEnumerable<IConDesignItem> items, ProposalFilteringOptions filteringOptions, Func<Guid, ConDesignSetType> conDesignSetTypeProvider, LogMessage debugLogger, LogMessage reasonLogger);

        bool FilterItem(IConDesignItem item, ProposalFilteringOptions filteringOptions, Func<Guid, ConDesignSetType> conDesignSetTypeProvider, LogMessage reasonLogger);
    }
}
