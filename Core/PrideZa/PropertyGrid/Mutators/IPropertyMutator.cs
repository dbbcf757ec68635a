using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Mutators
{
    /// <summary>
    /// Changes the properties' parameters as the state changes; runs only while enabled.
    /// </summary>
    public interface IPropertyMutator
    {
        bool IsEnabled(IPropertyServiceContext context);
    }
}
