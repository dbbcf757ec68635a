using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.EN
{
    /// <summary>
    /// The welds' table of the report by EN 1993-1-8 (4.5.3.2): each weld's throat, length, stress, resistance, unity check and status in each load case, and the formulas of its checks.
    /// </summary>
    public class WeldReportBuilderEN : SpecialReportBuilder
    {
        public WeldReportBuilderEN(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
            : base(results, report, model, explanationTable, explanation, ConnOutputType.Weld)
        {
        }

        /// <summary>
        /// The formulas of each result's checks by EN (CheckEquationsFactory), as the report setup
        /// asks: of each result, or of the one with the largest unity check.
        /// </summary>
        public override void AddFormulas()
        {
            AddFormulasEN(CheckEquationsFactory.EqEN.Art4532_41, CheckEquationsFactory.EqEN.Intrc_Ut_Weld);
        }

        public override void RegisterColumns()
        {
            repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Edge"), new ColValue("JoinedItemName", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Xu"), new ColValue("MaterialName", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", scc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("a", null, thcSign, "ThroatThicknessWeld", ExplanationTableItem.Th), new ColValue("DesignedThicknessStr", scc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("L", null, thcSign, "WeldLength", ExplanationTableItem.L), new ColValue("Length", plc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("σ", "w,Ed", scSign, "WeldStress", ExplanationTableItem.SigWEd), new ColValue("Fn", sc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("σ", "w,Rd", scSign, "WeldDesignStrength", ExplanationTableItem.SigWRd), new ColValue("Rnd", sc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut), new ColValue("UnityCheckStress", chc, true, rclass), false);
            repTabMan.RegBaseCol(new ColNameHead("Detailing"), new ColValue("Detailing", bYNc, false, rclass), isDetailing);
            repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", csc, false, rclass));
        }
    }
}
