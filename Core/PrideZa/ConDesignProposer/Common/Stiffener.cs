namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes a stiffener.
    /// </summary>
    public class Stiffener
    {
    }
}
