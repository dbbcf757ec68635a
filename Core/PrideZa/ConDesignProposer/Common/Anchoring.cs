namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes an anchoring.
    /// </summary>
    public class Anchoring
    {
    }
}
