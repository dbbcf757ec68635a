/*
 * Writes into a caller-supplied StringBuilder: one method appends an item's report together with
 * its explanation table, and the other appends code setup values.
 */
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;

namespace ConModeler.Report.HtmlReport.Common.ReportHelpers
{
    public interface IReportGenerator
    {
        void GenerateReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable);

        void AppendCodeSetupValues(StringBuilder sb, ConnReportModel model, CodeSetupItem setup);
    }
}
