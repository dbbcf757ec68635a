namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// A member's cross-section as a design item's typology records it.
    /// </summary>
    public class CssData
    {
    }
}
