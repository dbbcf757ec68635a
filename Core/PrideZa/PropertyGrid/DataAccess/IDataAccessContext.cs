using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.DataAccess
{
    /// <summary>
    /// The state a data access reads and writes in; IsInitialization while the properties are listed
    /// anew, inactive ones included.
    /// </summary>
    public interface IDataAccessContext : IPropertyServiceContext
    {
        bool IsInitialization { get; }
    }
}
