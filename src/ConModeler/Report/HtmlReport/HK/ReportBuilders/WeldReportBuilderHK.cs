/*
 * Registers the weld result columns for the HK report and chooses between a fire resistance layout
 * and a standard one. The constructor fixes the output type to ConnOutputType.weld. In the
 * standard layout the stress and strength columns are added only when the first weld result uses
 * the fillet weld check method, so that one result decides the columns for the whole table. The
 * fire layout always registers them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.HK.ReportBuilders
{
    /// <summary>
    /// WeldReportBuilderHK
    /// </summary>
    public class WeldReportBuilderHK : SpecialReportBuilder
    {
        /// <summary>
        /// WeldReportBuilderHK
        /// </summary>
        public WeldReportBuilderHK(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation) :
            base(results, report, model, explanationTable, explanation, ConnOutputType.weld)
        {
        }

        /// <summary>
        /// RegisterColumns
        /// </summary>
        public override void RegisterColumns()
        {
            // This is the same cast as in the bolt builder: model.Editor must implement
            // IConnectionDataRepository or the cast throws. Only FireResistance selects this
            // branch.
            if (((ConModeler.ConnectionPlugIn.IConnectionDataRepository)model.Editor).DataWs.HeaderData.AnalysisCheck == ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType.FireResistance)
            {
                repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("Edge", TableType.MainTable), new ColValue("JoinedItemName", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("Electrode", TableType.MainTable), new ColValue("MaterialName", scc, false, "class=\"right\" "), false);
                // In the fire layout the throat thickness and length come before the temperature
                // and load case. The throat is read as the string DesignedThicknessStr with scc,
                // while the length reads Length with plc.
                repTabMan.RegCol(new ColValHead("a", null, thcSign, "ThroatThicknessWeldHK", ExplanationTableItem.HK_ThWeld, TableType.MainTable), new ColValue("DesignedThicknessStr", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("l", "w", thcSign, "WeldLengthHK", ExplanationTableItem.HK_LenWeld, TableType.MainTable), new ColValue("Length", plc, false, "class=\"right\" "), false);
                // This temperature column appears only under fire resistance.
                repTabMan.RegCol(new ColValHead("θ", null, tempSign, "FireTemperature", ExplanationTableItem.Temperature, TableType.MainTable), new ColValue("FireTemperature", temp, true, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, "class=\"right\" "), false);
                // Here ("f","w") and ("p","w") are registered without the fillet weld method test
                // used in the other branch.
                repTabMan.RegCol(new ColValHead("f", "w", scSign, "VecSumStressFromAllDir", ExplanationTableItem.HK_FwWeld, TableType.MainTable), new ColValue("Fn", sc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("p", "w", scSign, "DesignStrengthFilletWeld", ExplanationTableItem.HK_PwWeld, TableType.MainTable), new ColValue("Rnd", sc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("U", "t", chcSign, "Utilization", ExplanationTableItem.Ut, TableType.MainTable), new ColValue("UnityCheckStress", chc, true, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, "class=\"right\" "), false);
            }

            else
            {
                // The standard layout places Loads directly after Electrode, before the throat and
                // length columns, which is the reverse of the fire layout.
                repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("Edge", TableType.MainTable), new ColValue("JoinedItemName", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("Electrode", TableType.MainTable), new ColValue("MaterialName", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("a", null, thcSign, "ThroatThicknessWeldHK", ExplanationTableItem.HK_ThWeld, TableType.MainTable), new ColValue("DesignedThicknessStr", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("l", "w", thcSign, "WeldLengthHK", ExplanationTableItem.HK_LenWeld, TableType.MainTable), new ColValue("Length", plc, false, "class=\"right\" "), false);

                // Only the first result decides the check method. ToList enumerates the whole
                // sequence first. The cast throws if that element is not a WeldCheckResData. An
                // empty results sequence makes FirstOrDefault return null, so the member access
                // throws, which means this branch needs at least one weld result.
                if (((WeldCheckResData)results.ToList().FirstOrDefault()).WeldCheckMethodHK == WeldCheckMethodHK.FilletWeldCheck)
                {
                    // These two columns are added only for FilletWeldCheck, reading Fn and Rnd
                    // with sc. For any other method the table goes from the length column straight
                    // to utilization.
                    repTabMan.RegCol(new ColValHead("f", "w", scSign, "VecSumStressFromAllDir", ExplanationTableItem.HK_FwWeld, TableType.MainTable), new ColValue("Fn", sc, false, "class=\"right\" "), false);
                    repTabMan.RegCol(new ColValHead("p", "w", scSign, "DesignStrengthFilletWeld", ExplanationTableItem.HK_PwWeld, TableType.MainTable), new ColValue("Rnd", sc, false, "class=\"right\" "), false);
                }
                // Apart from the fire temperature, utilization is the only weld column whose
                // ColValue third argument is true.
                repTabMan.RegCol(new ColValHead("U", "t", chcSign, "Utilization", ExplanationTableItem.Ut, TableType.MainTable), new ColValue("UnityCheckStress", chc, true, "class=\"right\" "), false);
                // Detailing is registered through RegBaseCol with isDetailing, and only in the
                // standard layout.
                repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable), new ColValue("Detailing", bYNc, false, "class=\"right\" "), isDetailing);
                repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, "class=\"right\" "), false);
            }
        }
    }
}
