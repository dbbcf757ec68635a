namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// The user set one value for a property of every selected object.
    /// </summary>
    public sealed record PropertyValueChangedAction(Property Property, object Value);
}
