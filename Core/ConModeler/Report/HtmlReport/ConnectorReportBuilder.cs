using System.Collections.Generic;
using System.Linq;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// The report builder of a connector's table (bolts, preloaded bolts, anchors): the table, its
    /// design data, explanations and formulas, then a warning where a connector fails its check.
    /// </summary>
    public abstract class ConnectorReportBuilder : ReportBuilderBase
    {
        protected ConnectorReportBuilder(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType)
            : base(results, report, model, explanationTable, explanation, boltOutputType)
        {
        }

        /// <summary>
        /// Whether a note follows the table when a connector fails its check.
        /// </summary>
        protected bool AddWarningMessage { get; set; } = true;

        public override void AppendReportData()
        {
            base.AppendReportData();
            if (AddWarningMessage && results.Any(r => !r.CheckStatus))
            {
                sb.AppendLine(string.Format("<div><strong>{0}</strong></div>", resources.GetString("ConnectorCheckFailed", cultureInfo)));
            }
        }
    }
}
