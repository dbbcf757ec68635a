namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes a connecting plate.
    /// </summary>
    public class ConnectingPlate
    {
    }
}
