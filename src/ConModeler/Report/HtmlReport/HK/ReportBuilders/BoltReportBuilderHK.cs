/*
 * Registers the table columns for standard bolt check results in the HK report and picks one of
 * two layouts from the connection's analysis check type. The constructor passes every argument to
 * ConnectorReportBuilder. That base class holds the members used here: repTabMan, model,
 * converters such as scc, fc and chc with their sign fields, and the isBoltShear and isDetailing
 * flags. RegisterColumns pairs each header with a ColValue that names the result property to read
 * and its converter. Under fire resistance all columns go into the main table. Otherwise the
 * tension and shear resistances move to a separate DesignData table.
 */
using System.Collections.Generic;
using System.Text;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.HK.ReportBuilders
{
    /// <summary>
    /// BoltReportBuilderHK
    /// </summary>
    public class BoltReportBuilderHK :ConnectorReportBuilder
    {
        #region Public Constructor

        /// <summary>
        /// BoltReportBuilderHK
        /// </summary>
        public BoltReportBuilderHK(IEnumerable<ConModeler.ConnectionPlugIn.BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType) :
            base(boltResults, report, model, explanationTable, explanation, boltOutputType)
        {
        }
        #endregion

        /// <summary>
        /// RegisterColumns
        /// </summary>
        public override void RegisterColumns()
        {
            // The explicit cast throws InvalidCastException if model.Editor does not implement
            // IConnectionDataRepository, so this method depends on the editor being that
            // repository. Only the FireResistance check type takes this branch; every other value
            // uses the second layout.
            if (((ConModeler.ConnectionPlugIn.IConnectionDataRepository)model.Editor).DataWs.HeaderData.AnalysisCheck == ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType.FireResistance)
            {
                // The shape column has an empty property name and a null converter, unlike every
                // other column here. The last RegCol argument is false for this and most columns,
                // and isBoltShear only for the shear-related ones below.
                repTabMan.RegCol(new ColNameHead("ShapeCaption", TableType.MainTable), new ColValue("", null, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.MainTable), new ColValue("BoltAssemblyName", scc, false, "class=\"right\" "), false);
                // This temperature column exists only in the fire layout and sits between the
                // grade and the load case. Its ColValue third argument is true, as it is for the
                // force and the tension and shear utilization columns.
                repTabMan.RegCol(new ColValHead("θ", null, tempSign, "FireTemperature", ExplanationTableItem.Temperature, TableType.MainTable), new ColValue("FireTemperature", temp, true, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("F", "tot", fcSign, "BoltTensionForceHK", ExplanationTableItem.HK_FtotBolt, TableType.MainTable), new ColValue("BoltTensionForce", fc, true, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("F", "s", fcSign, "BoltShearForceHK", ExplanationTableItem.HK_FsBolt, TableType.MainTable), new ColValue("BoltShearForce", fc, true, "class=\"right\" "), isBoltShear);
                // In the fire layout the resistance headers ("P","t") and ("P","s") sit in the
                // main table beside the forces. The other branch registers the same two headers
                // under TableType.DesignData instead.
                repTabMan.RegCol(new ColValHead("P", "t", fcSign, "BoltTensionResistanceHK", ExplanationTableItem.HK_PtBolt, TableType.MainTable), new ColValue("BoltTensionResistance", fc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("P", "s", fcSign, "BoltShearResistanceHK", ExplanationTableItem.HK_PsBolt, TableType.MainTable), new ColValue("BoltShearResistance", fc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("P", "bb", fcSign, "BoltBearingResistanceHK", ExplanationTableItem.HK_PbbBolt, TableType.MainTable), new ColValue("BearingResistance_Bolt", fc, false, "class=\"right\" "), isBoltShear);
                repTabMan.RegCol(new ColValHead("P", "bs", fcSign, "BoltConPartBearingResistanceHK", ExplanationTableItem.HK_Pbs, TableType.MainTable), new ColValue("BearingResistance_ConParts", fc, false, "class=\"right\" "), isBoltShear);
                repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, "UtilizationTens", ExplanationTableItem.Ut, TableType.MainTable), new ColValue("UnityCheckTension", chc, true, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, "UtilizationShear", ExplanationTableItem.Uts, TableType.MainTable), new ColValue("UnityCheckShearMax", chc, true, "class=\"right\" "), isBoltShear);
                repTabMan.RegCol(new ColValHead("Ut", "ts", chcSign, "UtilizationTensShearIS", ExplanationTableItem.HK_Utts, TableType.MainTable), new ColValue("InteractionTensionShear", chc, false, "class=\"right\" "), isBoltShear);
                // The fire layout has no Detailing column and no DesignData columns, so Status
                // closes the only table it registers.
                repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, "class=\"right\" "), false);
            }

            else
            {
                // The non-fire layout repeats the fire columns without the temperature and the two
                // resistances. It keeps the same order and the same isBoltShear flags on the
                // shear, bearing and interaction columns.
                repTabMan.RegCol(new ColNameHead("ShapeCaption", TableType.MainTable), new ColValue("", null, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.MainTable), new ColValue("BoltAssemblyName", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("F", "tot", fcSign, "BoltTensionForceHK", ExplanationTableItem.HK_FtotBolt, TableType.MainTable), new ColValue("BoltTensionForce", fc, true, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("F", "s", fcSign, "BoltShearForceHK", ExplanationTableItem.HK_FsBolt, TableType.MainTable), new ColValue("BoltShearForce", fc, true, "class=\"right\" "), isBoltShear);
                repTabMan.RegCol(new ColValHead("P", "bb", fcSign, "BoltBearingResistanceHK", ExplanationTableItem.HK_PbbBolt, TableType.MainTable), new ColValue("BearingResistance_Bolt", fc, false, "class=\"right\" "), isBoltShear);
                repTabMan.RegCol(new ColValHead("P", "bs", fcSign, "BoltConPartBearingResistanceHK", ExplanationTableItem.HK_Pbs, TableType.MainTable), new ColValue("BearingResistance_ConParts", fc, false, "class=\"right\" "), isBoltShear);
                repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, "UtilizationTens", ExplanationTableItem.Ut, TableType.MainTable), new ColValue("UnityCheckTension", chc, true, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, "UtilizationShear", ExplanationTableItem.Uts, TableType.MainTable), new ColValue("UnityCheckShearMax", chc, true, "class=\"right\" "), isBoltShear);
                repTabMan.RegCol(new ColValHead("Ut", "ts", chcSign, "UtilizationTensShearIS", ExplanationTableItem.HK_Utts, TableType.MainTable), new ColValue("InteractionTensionShear", chc, false, "class=\"right\" "), isBoltShear);
                // Detailing is the only column registered through RegBaseCol. It is gated by
                // isDetailing rather than isBoltShear and reads the Detailing property through
                // bYNc.
                repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable), new ColValue("Detailing", bYNc, false, "class=\"right\" "), isDetailing);
                repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, "class=\"right\" "), false);
                // The DesignData table starts with the same grade column as the main table and is
                // followed by the two resistances. Their ColValue third argument is false, as in
                // the fire layout.
                repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.DesignData), new ColValue("BoltAssemblyName", scc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("P", "t", fcSign, "BoltTensionResistanceHK", ExplanationTableItem.HK_PtBolt, TableType.DesignData), new ColValue("BoltTensionResistance", fc, false, "class=\"right\" "), false);
                repTabMan.RegCol(new ColValHead("P", "s", fcSign, "BoltShearResistanceHK", ExplanationTableItem.HK_PsBolt, TableType.DesignData), new ColValue("BoltShearResistance", fc, false, "class=\"right\" "), false);
            }
        }
    }
}
