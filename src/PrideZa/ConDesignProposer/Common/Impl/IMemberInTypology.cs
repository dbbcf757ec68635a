/*
 * Read-only view of one member: its operation id, order, continuity and cross-section data.
 */
namespace PrideZa.ConDesignProposer.Common.Impl
{
    public interface IMemberInTypology
    {
        int OperationId { get; }

        int Order { get; }

        ContinuityType ContinuityType { get; }

        CssData CssMetaData { get; }
    }
}
