using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.AISC
{
    /// <summary>
    /// The table of the base plates' shear transfer of the report by AISC 360: the shear, its resistance and unity check in each load case.
    /// </summary>
    public class BasePlateShearReportBuilderAISC : SpecialReportBuilder
    {
        public BasePlateShearReportBuilderAISC(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
            : base(results, report, model, explanationTable, explanation, ConnOutputType.BasePlateInShear)
        {
        }

        public override void RegisterColumns()
        {
            repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", scc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("V", null, fcSign, "ShearForce", ExplanationTableItem.V), new ColValue("V", fc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("V", "r", fcSign, "ShearResistance", ExplanationTableItem.FvRd), new ColValue("Vr", fc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut), new ColValue("UnityCheck", chc, true, rclass), false);
            repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", csc, false, rclass));
        }
    }
}
