using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.DataAccess
{
    /// <summary>
    /// Reads a property of an object through the grid's data accesses.
    /// </summary>
    public interface IDataAccessService
    {
        object Get(object instance, Property property);
    }
}
