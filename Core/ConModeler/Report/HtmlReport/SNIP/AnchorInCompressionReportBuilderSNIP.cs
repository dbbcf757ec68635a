using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.SNIP
{
    /// <summary>
    /// The table of the anchors in compression of the report by SP 16.13330: each anchor's compression force, unity check and status in each load case.
    /// </summary>
    public class AnchorInCompressionReportBuilderSNIP : ConnectorReportBuilder
    {
        public AnchorInCompressionReportBuilderSNIP(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType)
            : base(results, report, model, explanationTable, explanation, boltOutputType)
        {
        }

        /// <summary>
        /// The anchors in compression have no formulas of their own: they carry the compression
        /// that the concrete block's check shows.
        /// </summary>
        public override void AddFormulas()
        {
        }

        public override void RegisterColumns()
        {
            repTabMan.RegCol(new ColNameHead("ShapeCaption"), new ColValue("", null, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", scc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("N", null, fcSign, "AnchorCompressionForce", ExplanationTableItem.FtEd), new ColValue("BoltTensionForce", fc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut), new ColValue("MaxUnityCheck", chc, true, rclass), false);
            repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", csc, false, rclass));
        }
    }
}
