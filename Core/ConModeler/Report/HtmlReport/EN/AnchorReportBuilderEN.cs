using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.EN
{
    /// <summary>
    /// The anchors' table of the report by EN 1992-4: each anchor's tension, shear, unity checks and status in each load case, and the formulas of its checks.
    /// </summary>
    public class AnchorReportBuilderEN : ConnectorReportBuilder
    {
        public AnchorReportBuilderEN(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType)
            : base(results, report, model, explanationTable, explanation, boltOutputType)
        {
        }

        /// <summary>
        /// The formulas of each result's checks by EN (CheckEquationsFactory), as the report setup
        /// asks: of each result, or of the one with the largest unity check.
        /// </summary>
        public override void AddFormulas()
        {
            AddFormulasEN(CheckEquationsFactory.EqEN.Tab34_FtRd_bolt, CheckEquationsFactory.EqEN.ETAG_5224_NRdc, CheckEquationsFactory.EqEN.ETAG_5232_Vrds, CheckEquationsFactory.EqEN.ETAG_5233_Vrdcp, CheckEquationsFactory.EqEN.ETAG_5234_Vrdc, CheckEquationsFactory.EqEN.ETAG_524_InteractUtts);
        }

        public override void RegisterColumns()
        {
            repTabMan.RegCol(new ColNameHead("ShapeCaption"), new ColValue("", null, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("GradeCaption"), new ColValue("BoltAssemblyName", scc, false, rclass), showBAName);
            repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", scc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("N", "Ed", fcSign, "AnchorTensionForce", ExplanationTableItem.FtEd), new ColValue("BoltTensionForce", fc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("V", null, fcSign, "AnchorShearForce", ExplanationTableItem.V), new ColValue("BoltShearForce", fc, true, rclass), isBoltShear);
            repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, "UtilizationTens", ExplanationTableItem.Utt), new ColValue("UnityCheckTension", chc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, "UtilizationShear", ExplanationTableItem.Uts), new ColValue("UnityCheckShear", chc, true, rclass), isBoltShear);
            repTabMan.RegCol(new ColValHead("Ut", "ts", chcSign, "UtilizationTensShear", ExplanationTableItem.Utts), new ColValue("InteractionTensionShear", chc, false, rclass), isBoltShear);
            repTabMan.RegBaseCol(new ColNameHead("Detailing"), new ColValue("Detailing", bYNc, false, rclass), isDetailing);
            repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", csc, false, rclass));
        }
    }
}
