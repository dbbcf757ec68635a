namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes an end plate.
    /// </summary>
    public class EndPlate
    {
    }
}
