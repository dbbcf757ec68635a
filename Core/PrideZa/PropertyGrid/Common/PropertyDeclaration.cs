namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// A property of a data type with its descriptor; equal declarations of several types make a
    /// common property.
    /// </summary>
    public sealed record PropertyDeclaration(Property Property, PropertyDescriptor Descriptor);
}
