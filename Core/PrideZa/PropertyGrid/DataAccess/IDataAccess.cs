using System;
using System.Collections.Generic;
using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.DataAccess
{
    /// <summary>
    /// Lists the properties of a data type and reads and writes them in its objects.
    /// </summary>
    public interface IDataAccess
    {
        IReadOnlyCollection<Property> List(IDataAccessContext context, DataType type);

        Func<IDataAccessContext, object, object> Get(Property property);

        Func<IDataAccessContext, object, object, SetResult> Set(Property property);

        /// <summary>
        /// What to do once a property is set in all the selected objects, or null.
        /// </summary>
        Action OnSet(Property property);
    }
}
