using System;
using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.DataAccess
{
    /// <summary>
    /// Converts a property's values between its objects and the grid.
    /// </summary>
    public interface IDataAccessConvertor
    {
        Func<object, object> GetGetterConvertor(Property property);

        Func<object, object> GetSetterConvertor(Property property);
    }
}
