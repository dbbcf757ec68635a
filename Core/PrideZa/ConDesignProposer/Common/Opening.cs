namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes an opening.
    /// </summary>
    public class Opening
    {
    }
}
