/*
 * One parameterless action, so implementers must take their input from, and write to, their own
 * state.
 */
namespace ConModeler.Report.HtmlReport
{
    public interface IReportBuilder
    {
        void AppendReportData();
    }
}
