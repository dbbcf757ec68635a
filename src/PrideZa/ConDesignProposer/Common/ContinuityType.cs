/*
 * Whether a member is ended or continuous, with Ended = 0 as the enum default.
 */
namespace PrideZa.ConDesignProposer.Common
{
    public enum ContinuityType
    {
        Ended = 0,
        Continuous = 1
    }
}
