namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Header data of a connection that every code's header shares.
    /// </summary>
    public interface IConnectionHeaderDataCodeBase
    {
    }
}
