namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// The check of a value the user is typing.
    /// </summary>
    public sealed record PropertyValidatedAction(Property Property, PropertyValidation Validation);
}
