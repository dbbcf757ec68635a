using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Mutators
{
    /// <summary>
    /// Runs for a signal raised in the grid.
    /// </summary>
    public interface ISignalPropertyMutator : IPropertyMutator
    {
        IPropertyMutatorOutput OnSignal(IPropertyServiceContext context, string signal);
    }
}
