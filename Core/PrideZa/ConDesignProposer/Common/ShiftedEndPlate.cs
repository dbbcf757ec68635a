namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes a shifted end plate.
    /// </summary>
    public class ShiftedEndPlate
    {
    }
}
