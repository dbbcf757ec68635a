namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// How the design proposer filters the design items it proposes.
    /// </summary>
    public class ProposalFilteringOptions
    {
    }
}
