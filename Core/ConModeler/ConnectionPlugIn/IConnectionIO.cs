namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Where a connection item's owner keeps the item's data: the stored data contract, and whether
    /// it changed since the item last read it. The program that hosts the item hands it in.
    /// </summary>
    public interface IConnectionIO
    {
        bool IsChanged { get; }

        ConnectionDataContract ReadData();
    }
}
