using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.IS.ReportBuilders
{
    /// <summary>
    /// The welds' table of the report by IS 800: each weld's throat, length, stress, design strength, unity check and status in each load case.
    /// </summary>
    public class WeldReportBuilderIS : SpecialReportBuilder
    {
        public WeldReportBuilderIS(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
            : base(results, report, model, explanationTable, explanation, ConnOutputType.Weld)
        {
        }

        public override void RegisterColumns()
        {
            repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Edge"), new ColValue("JoinedItemName", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Electrode"), new ColValue("MaterialName", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", scc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("a", null, thcSign, "ThroatThicknessWeld", ExplanationTableItem.Th), new ColValue("DesignedThicknessStr", scc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("L", null, thcSign, "WeldLength", ExplanationTableItem.L), new ColValue("Length", plc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("f", "a", scSign, "WeldStress", ExplanationTableItem.SigWEd), new ColValue("Fn", sc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("f", "wd", scSign, "WeldDesignStrength", ExplanationTableItem.SigWRd), new ColValue("Rnd", sc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut), new ColValue("UnityCheckStress", chc, true, rclass), false);
            repTabMan.RegBaseCol(new ColNameHead("Detailing"), new ColValue("Detailing", bYNc, false, rclass), isDetailing);
            repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", csc, false, rclass));
        }
    }
}
