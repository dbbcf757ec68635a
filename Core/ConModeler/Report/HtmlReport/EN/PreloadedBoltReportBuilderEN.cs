using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.EN
{
    /// <summary>
    /// The preloaded bolts' table of the report by EN 1993-1-8 (3.9): each bolt's tension, shear, slip resistance, unity check and status in each load case, and the formulas of its checks.
    /// </summary>
    public class PreloadedBoltReportBuilderEN : ConnectorReportBuilder
    {
        public PreloadedBoltReportBuilderEN(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType)
            : base(results, report, model, explanationTable, explanation, boltOutputType)
        {
        }

        /// <summary>
        /// The formulas of each result's checks by EN (CheckEquationsFactory), as the report setup
        /// asks: of each result, or of the one with the largest unity check.
        /// </summary>
        public override void AddFormulas()
        {
            AddFormulasEN(CheckEquationsFactory.EqEN.Art39_FsRd, CheckEquationsFactory.EqEN.Intrc_Uts);
        }

        public override void RegisterColumns()
        {
            repTabMan.RegCol(new ColNameHead("ShapeCaption"), new ColValue("", null, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("GradeCaption"), new ColValue("BoltAssemblyName", scc, false, rclass), showBAName);
            repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", scc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("F", "t,Ed", fcSign, "BoltTensionForce", ExplanationTableItem.FtEd), new ColValue("BoltTensionForce", fc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("V", null, fcSign, "BoltShearForcePre", ExplanationTableItem.V), new ColValue("BoltShearForce", fc, true, rclass), isBoltShear);
            repTabMan.RegCol(new ColValHead("F", "s,Rd", fcSign, "BoltSlipResistance", ExplanationTableItem.FvRd), new ColValue("BoltShearResistance", fc, false, rclass), isBoltShear);
            repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, "UtilizationShear", ExplanationTableItem.Uts), new ColValue("UnityCheckShear", chc, true, rclass), isBoltShear);
            repTabMan.RegBaseCol(new ColNameHead("Detailing"), new ColValue("Detailing", bYNc, false, rclass), isDetailing);
            repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", csc, false, rclass));
        }
    }
}
