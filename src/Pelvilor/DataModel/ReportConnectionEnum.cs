/*
 * Connection report choice numbered 0 to 4, with Yes as the default.
 */
namespace Pelvilor.DataModel
{
    public enum ReportConnectionEnum
    {
        Yes,
        No,
        FoundationConnection,
        ColumnBaseConnection,
        Standard
    }
}
