namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes a plate-to-plate joint.
    /// </summary>
    public class PlateToPlate
    {
    }
}
