namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes a stub.
    /// </summary>
    public class Stub
    {
    }
}
