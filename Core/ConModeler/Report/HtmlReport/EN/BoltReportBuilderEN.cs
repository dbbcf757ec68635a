using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.EN
{
    /// <summary>
    /// The bolts' table of the report by EN 1993-1-8 (Table 3.4): each bolt's forces, bearing resistance, unity checks and status in each load case, its grade's resistances, and the formulas of its checks.
    /// </summary>
    public class BoltReportBuilderEN : ConnectorReportBuilder
    {
        public BoltReportBuilderEN(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType)
            : base(results, report, model, explanationTable, explanation, boltOutputType)
        {
        }

        /// <summary>
        /// The formulas of each result's checks by EN (CheckEquationsFactory), as the report setup
        /// asks: of each result, or of the one with the largest unity check.
        /// </summary>
        public override void AddFormulas()
        {
            AddFormulasEN(CheckEquationsFactory.EqEN.Tab34_FtRd_bolt, CheckEquationsFactory.EqEN.Tab34_BpRd, CheckEquationsFactory.EqEN.Tab34_FvRd_bolt, CheckEquationsFactory.EqEN.Tab34_FbRd, CheckEquationsFactory.EqEN.Intrc_Utts);
        }

        public override void RegisterColumns()
        {
            repTabMan.RegCol(new ColNameHead("ShapeCaption"), new ColValue("", null, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("GradeCaption"), new ColValue("BoltAssemblyName", scc, false, rclass), showBAName);
            repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", scc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("F", "t,Ed", fcSign, "BoltTensionForce", ExplanationTableItem.FtEd), new ColValue("BoltTensionForce", fc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("V", null, fcSign, "BoltShearForce", ExplanationTableItem.V), new ColValue("BoltShearForce", fc, true, rclass), isBoltShear);
            repTabMan.RegCol(new ColValHead("F", "b,Rd", fcSign, "BoltBearingResistance", ExplanationTableItem.FbRd), new ColValue("BoltBearingResistance", fc, false, rclass), isBoltShear);
            repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, "UtilizationTens", ExplanationTableItem.Utt), new ColValue("UnityCheckTension", chc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, "UtilizationShear", ExplanationTableItem.Uts), new ColValue("UnityCheckShearMax", chc, true, rclass), isBoltShear);
            repTabMan.RegCol(new ColValHead("Ut", "ts", chcSign, "UtilizationTensShear", ExplanationTableItem.Utts), new ColValue("InteractionTensionShear", chc, false, rclass), isBoltShear);
            repTabMan.RegBaseCol(new ColNameHead("Detailing"), new ColValue("Detailing", bYNc, false, rclass), isDetailing);
            repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", csc, false, rclass));
            repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.DesignData), new ColValue("BoltAssemblyName", scc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("F", "t,Rd", fcSign, "BoltTensionResistance", ExplanationTableItem.FtRd, TableType.DesignData), new ColValue("BoltTensionResistance", fc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("B", "p,Rd", fcSign, "BoltPunchingResistance", ExplanationTableItem.BpRd, TableType.DesignData), new ColValue("BoltPunchingResistance", fc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("F", "v,Rd", fcSign, "BoltShearResistance", ExplanationTableItem.FvRd, TableType.DesignData), new ColValue("BoltShearResistance", fc, false, rclass), false);
        }
    }
}
