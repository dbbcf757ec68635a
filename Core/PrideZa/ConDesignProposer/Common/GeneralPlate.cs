namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes a general plate.
    /// </summary>
    public class GeneralPlate
    {
    }
}
