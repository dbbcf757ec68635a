/*
 * Numbers the report variants: brief, detailed, and brief on one page.
 */
namespace SyneLin.WsBase.ReportPlugIn
{
    public enum ReportTaskID
    {
        ReportPlugIn_Brief = 0,
        ReportPlugIn_Detailed = 1,
        ReportPlugIn_BriefOnePage = 2
    }
}
