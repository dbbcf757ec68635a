using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.DataAccess;

namespace PrideZa.PropertyGrid.Core.DataAccess
{
    /// <summary>
    /// The data accesses registered for each data type, in the order registered.
    /// </summary>
    internal class DataAccessSelectorDispatcher
    {
        private readonly List<(Func<DataType, bool> Selector, CachedDataWrapper Wrapper)> accesses = new();

        internal void Register(Func<DataType, bool> selector, IDataAccess dataAccess)
        {
            accesses.Add((selector, new CachedDataWrapper(dataAccess)));
        }

        internal IEnumerable<CachedDataWrapper> Get(DataType type) => accesses.Where(x => x.Selector(type)).Select(x => x.Wrapper);
    }
}
