using System;

namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// How the grid shows a property: its name, group, value type and first parameters.
    /// </summary>
    public sealed record PropertyDescriptor(string PropertyName, Group Group, Type PresentedValueType, PropertyParameters InitialParameters);
}
