namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// A part of a connection design (a member or plate of its typology).
    /// </summary>
    public class ConPart
    {
    }
}
