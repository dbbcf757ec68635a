using System.Collections.Generic;
using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.DataAccess
{
    /// <summary>
    /// The properties changed within one change of the grid.
    /// </summary>
    public interface IPropertyChangeScope
    {
        IReadOnlyCollection<Property> ChangedProperties { get; }

        void MarkChanged(Property property);
    }
}
