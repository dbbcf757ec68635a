using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Mutators
{
    /// <summary>
    /// Runs when the properties are read anew.
    /// </summary>
    public interface IInitializePropertyMutator : IPropertyMutator
    {
        IPropertyMutatorOutput OnInitialize(IPropertyServiceContext context);
    }
}
