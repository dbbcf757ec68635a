using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.DataAccess;

namespace PrideZa.PropertyGrid.Core.DataAccess
{
    /// <summary>
    /// Reads properties through the data access manager, in the context it is given once built.
    /// </summary>
    internal class DataAccessService : IDataAccessService
    {
        private readonly DataAccessManager dataAccessManager;
        private DataAccessContext context;

        public DataAccessService(DataAccessManager dataAccessManager)
        {
            this.dataAccessManager = dataAccessManager;
        }

        public void SetContext(DataAccessContext context) => this.context = context;

        public object Get(object instance, Property property) => dataAccessManager.Get(context, instance, property);
    }
}
