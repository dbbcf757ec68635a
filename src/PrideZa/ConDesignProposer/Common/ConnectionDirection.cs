/*
 * Connection directions, with NotSpecifiedDir = 0 as the enum default.
 */
namespace PrideZa.ConDesignProposer.Common
{
    public enum ConnectionDirection
    {
        NotSpecifiedDir = 0,
        PrimaryAxis = 1,
        SecondaryAxis = 2,
        ParallelToBearingMemberAxis = 3
    }
}
