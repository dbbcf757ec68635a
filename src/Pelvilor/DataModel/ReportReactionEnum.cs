/*
 * Reaction report choice numbered 0 to 2, with None as the default.
 */
namespace Pelvilor.DataModel
{
    public enum ReportReactionEnum
    {
        None,
        All,
        Extreme
    }
}
