namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes a splice plate.
    /// </summary>
    public class SplicePlate
    {
    }
}
