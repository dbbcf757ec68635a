namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The operation of a connection design that makes a gusset plate.
    /// </summary>
    public class GussetPlate
    {
    }
}
