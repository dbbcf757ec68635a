using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Mutators
{
    /// <summary>
    /// Runs for each property whose value changed.
    /// </summary>
    public interface IValuePropertyMutator : IPropertyMutator
    {
        IPropertyMutatorOutput OnValueChange(IPropertyServiceContext context, Property property);
    }
}
