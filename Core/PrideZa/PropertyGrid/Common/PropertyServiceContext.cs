using PrideZa.PropertyGrid.DataAccess;

namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// The state, with the change scope and data access service that work on it.
    /// </summary>
    public class PropertyServiceContext : IPropertyServiceContext
    {
        public PropertyServiceContext(State state, IPropertyChangeScope scope, IDataAccessService dataAccessService)
        {
            State = state;
            Scope = scope;
            DataAccessService = dataAccessService;
        }

        public State State { get; }

        public IPropertyChangeScope Scope { get; }

        public IDataAccessService DataAccessService { get; }
    }
}
