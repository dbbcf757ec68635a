namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// The user set a property to one value an object, in the order of the objects.
    /// </summary>
    public sealed record PropertyValuesChangedAction(Property Property, object[] Values);
}
