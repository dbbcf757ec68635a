using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.EN
{
    /// <summary>
    /// The concrete blocks' table of the report by EN 1993-1-8 (6.2.5): the bearing area, the stress on it, its unity check and status in each load case, and the formulas of its check.
    /// </summary>
    public class ConcreteBlockReportBuilderEN : SpecialReportBuilder
    {
        public ConcreteBlockReportBuilderEN(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
            : base(results, report, model, explanationTable, explanation, ConnOutputType.ConcreteBlockTable)
        {
        }

        /// <summary>
        /// The formulas of each result's checks by EN (CheckEquationsFactory), as the report setup
        /// asks: of each result, or of the one with the largest unity check.
        /// </summary>
        public override void AddFormulas()
        {
            AddFormulasEN(CheckEquationsFactory.EqEN.ConcreteBlock, CheckEquationsFactory.EqEN.Intrc_Ut_CrtBlock);
        }

        public override void RegisterColumns()
        {
            repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", scc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("A", "1", pllcSign, "Area1", ExplanationTableItem.A1), new ColValue("Aeff", pllc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("σ", null, scSign, "MaxElementStress", ExplanationTableItem.Sigma), new ColValue("AverageStress", sc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut), new ColValue("UnityCheckStress", chc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", csc, false, rclass));
        }
    }
}
