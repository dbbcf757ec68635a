using System.Collections.Generic;
using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.DataFeeds
{
    /// <summary>
    /// The values of a data feed, for the grid's state.
    /// </summary>
    public interface IDataFeed<T>
    {
        IReadOnlyList<T> GetItems(IPropertyServiceContext context);
    }
}
