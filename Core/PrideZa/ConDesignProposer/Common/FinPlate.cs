namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes a fin plate.
    /// </summary>
    public class FinPlate
    {
    }
}
