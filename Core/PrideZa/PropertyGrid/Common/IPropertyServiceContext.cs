namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// The state that mutators, validators and data accesses work on.
    /// </summary>
    public interface IPropertyServiceContext
    {
        State State { get; }
    }
}
