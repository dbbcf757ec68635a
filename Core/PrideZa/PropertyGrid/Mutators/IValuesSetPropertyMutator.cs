using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Mutators
{
    /// <summary>
    /// Runs once values were set.
    /// </summary>
    public interface IValuesSetPropertyMutator : IPropertyMutator
    {
        IPropertyMutatorOutput OnValuesSet(IPropertyServiceContext context);
    }
}
