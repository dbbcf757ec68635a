using System.Collections.Generic;
using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Core
{
    /// <summary>
    /// The descriptors of the properties and groups; one not registered is shown by its name, in no
    /// group, with no parameters.
    /// </summary>
    internal class MetainfoManager
    {
        private readonly Dictionary<Property, PropertyDescriptor> properties = new();
        private readonly Dictionary<Group, GroupDescriptor> groups = new();

        internal void Register(Property property, PropertyDescriptor descriptor) => properties[property] = descriptor;

        internal void Register(Group group, GroupDescriptor descriptor) => groups[group] = descriptor;

        internal PropertyDescriptor GetDescriptor(Property property)
            => properties.TryGetValue(property, out var descriptor) ? descriptor : new PropertyDescriptor(property.Name, null, typeof(object), PropertyParameters.Empty);

        internal GroupDescriptor GetDescriptor(Group group)
            => groups.TryGetValue(group, out var descriptor) ? descriptor : new GroupDescriptor(group.Id);
    }
}
