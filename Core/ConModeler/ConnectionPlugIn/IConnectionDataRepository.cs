namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Holds a connection's data contract (its header, members, operations and loads).
    /// </summary>
    public interface IConnectionDataRepository
    {
        ConnectionDataContract DataWs { get; }
    }
}
