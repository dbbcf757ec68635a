using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Events
{
    /// <summary>
    /// Tells the grid's owner of changes: values about to be set, an object replaced, values refused
    /// by their checks, and the properties whose data changed.
    /// </summary>
    public class EventDispatcher
    {
        public event Action<IPropertyServiceContext, Property, object[]> PropertyChanging;

        public event Action<object, object> InstanceChanged;

        public event Action<IPropertyServiceContext, IReadOnlyList<(Property, PropertyValidation)>> ValidationFailed;

        public event Action<IPropertyServiceContext, IReadOnlyList<Property>> DataChanged;

        public void RaisePropertyChanging(IPropertyServiceContext context, Property property, object[] values) => PropertyChanging?.Invoke(context, property, values);

        public void RaiseInstanceChanged(object oldInstance, object newInstance) => InstanceChanged?.Invoke(oldInstance, newInstance);

        public void RaiseValidationFailed(IPropertyServiceContext context, IEnumerable<(Property, PropertyValidation)> failed) => ValidationFailed?.Invoke(context, failed.ToList());

        public void RaiseDataChanged(IPropertyServiceContext context, IEnumerable<Property> properties) => DataChanged?.Invoke(context, properties.ToList());
    }
}
