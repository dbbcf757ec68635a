using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// A property's value in each selected object, in the order of the objects, and the one value
    /// the grid shows: the common one, or none where the objects differ.
    /// </summary>
    public sealed class PropertyValue
    {
        private PropertyValue(Property property, Type presentedValueType, IReadOnlyList<object> objectValues)
        {
            Property = property;
            PresentedValueType = presentedValueType;
            ObjectValues = objectValues;
            IsMixed = objectValues.Distinct().Count() > 1;
            Value = IsMixed ? null : objectValues.FirstOrDefault();
        }

        public static PropertyValue Create(Property property, Type presentedValueType, IEnumerable<object> objectValues)
            => new PropertyValue(property, presentedValueType, objectValues.ToList());

        public Property Property { get; }

        public Type PresentedValueType { get; }

        public IReadOnlyList<object> ObjectValues { get; }

        public bool IsMixed { get; }

        public object Value { get; }
    }
}
