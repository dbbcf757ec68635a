using SyneLin.Connections;
using SyneLin.ConnectionService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Holds a connection's data contract (its header, members, operations and loads).
    /// </summary>
    public interface IConnectionDataRepository
    {
        ConnectionDataContract DataWs { get; }

        /// <summary>The connection model's operations: the model they built and act on.</summary>
        IConnectionOperations ConnectionOperations { get; }
    }
}
