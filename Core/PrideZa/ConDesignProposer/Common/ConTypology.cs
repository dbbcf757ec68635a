namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The typology of a connection: its members and how they meet, which design items are matched by.
    /// </summary>
    public class ConTypology
    {
    }
}
