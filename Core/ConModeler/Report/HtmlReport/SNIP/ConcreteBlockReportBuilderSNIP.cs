using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.SNIP
{
    /// <summary>
    /// The concrete blocks' table of the report by SP 16.13330: the bearing areas, the stress on them and its unity check in each load case.
    /// </summary>
    public class ConcreteBlockReportBuilderSNIP : SpecialReportBuilder
    {
        public ConcreteBlockReportBuilderSNIP(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
            : base(results, report, model, explanationTable, explanation, ConnOutputType.ConcreteBlockTable)
        {
        }

        public override void RegisterColumns()
        {
            repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", scc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("A", "1", pllcSign, "Area1", ExplanationTableItem.A1), new ColValue("Aeff", pllc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("A", "2", pllcSign, "Area2", ExplanationTableItem.A2), new ColValue("Aeff2", pllc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("σ", null, scSign, "MaxElementStress", ExplanationTableItem.Sigma), new ColValue("AverageStress", sc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut), new ColValue("UnityCheckStress", chc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", csc, false, rclass));
        }
    }
}
