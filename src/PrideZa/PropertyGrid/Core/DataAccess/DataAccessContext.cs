/*
 * A property-service context that also carries an initialization flag; Create passes its bool
 * argument through as IsInitialization. WithState keeps the scope, service and flag and replaces
 * only the state.
 */
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.DataAccess;

namespace PrideZa.PropertyGrid.Core.DataAccess
{
    internal class DataAccessContext : PropertyServiceContext, IDataAccessContext
    {
        public bool IsInitialization { get; }

        internal static DataAccessContext Create(State state, DataAccessManager dataAccessManager, bool includeNotActiveProperty)
        {
            var dataAccessService = new DataAccessService(dataAccessManager);
            var scope = new PropertyChangeScope();
            var context = new DataAccessContext(state, scope, dataAccessService, includeNotActiveProperty);
            // The service and the context each need the other, so the context is attached to the
            // service after both exist.
            dataAccessService.SetContext(context);
            return context;
        }

        internal DataAccessContext(
            State state,
            IPropertyChangeScope scope,
            IDataAccessService dataAccessService,
            bool isInitialization)
            : base(state, scope, dataAccessService)
        {
            IsInitialization = isInitialization;
        }

        public DataAccessContext WithState(State state) => new(state, Scope, DataAccessService, IsInitialization);
    }
}
