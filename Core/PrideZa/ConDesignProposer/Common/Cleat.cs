namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes a cleat.
    /// </summary>
    public class Cleat
    {
    }
}
