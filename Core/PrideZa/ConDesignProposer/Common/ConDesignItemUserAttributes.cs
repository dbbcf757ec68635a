namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// A user's own attributes of a design item (its rating, notes).
    /// </summary>
    public class ConDesignItemUserAttributes
    {
    }
}
