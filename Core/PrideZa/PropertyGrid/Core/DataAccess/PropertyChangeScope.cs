using System.Collections.Generic;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.DataAccess;

namespace PrideZa.PropertyGrid.Core.DataAccess
{
    internal class PropertyChangeScope : IPropertyChangeScope
    {
        private readonly List<Property> changed = new List<Property>();

        public IReadOnlyCollection<Property> ChangedProperties => changed;

        public void MarkChanged(Property property)
        {
            if (!changed.Contains(property))
                changed.Add(property);
        }
    }
}
