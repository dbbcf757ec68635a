/*
 * Registers the main table columns for preloaded bolt results in the HK report, using one layout
 * with no analysis check branch. The constructor forwards all arguments, including the output
 * type, to ConnectorReportBuilder. Compared with the standard bolt builder, the resistance columns
 * here are the preload and the slip resistance, and the only utilization column is the
 * tension-shear interaction.
 */
using System.Collections.Generic;
using System.Text;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.HK.ReportBuilders
{
    /// <summary>
    /// PreloadedBoltReportBuilderHK
    /// </summary>
    public class PreloadedBoltReportBuilderHK : ConnectorReportBuilder
    {
        #region Public Constructor

        /// <summary>
        /// PreloadedBoltReportBuilderHK constructor
        /// </summary>
        public PreloadedBoltReportBuilderHK(IEnumerable<ConModeler.ConnectionPlugIn.BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType) :
            base(boltResults, report, model, explanationTable, explanation, boltOutputType)
        {
        }
        #endregion

        /// <summary>
        /// Register columns
        /// </summary>
        public override void RegisterColumns()
        {
            // As in the standard bolt builder, the shape column has an empty property name and a
            // null converter.
            repTabMan.RegCol(new ColNameHead("ShapeCaption", TableType.MainTable), new ColValue("", null, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.MainTable), new ColValue("BoltAssemblyName", scc, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, "class=\"right\" "), false);
            repTabMan.RegCol(new ColValHead("F", "tot", fcSign, "BoltTensionForceHK", ExplanationTableItem.HK_FtotBolt, TableType.MainTable), new ColValue("BoltTensionForce", fc, true, "class=\"right\" "), false);
            repTabMan.RegCol(new ColValHead("F", "s", fcSign, "BoltShearForceHK", ExplanationTableItem.HK_FsBolt, TableType.MainTable), new ColValue("BoltShearForce", fc, true, "class=\"right\" "), isBoltShear);
            // The preload column reads BoltPreloadedForce, and its last RegCol argument is false
            // rather than isBoltShear.
            repTabMan.RegCol(new ColValHead("P", "0", fcSign, "BoltPreloadedForceHK", ExplanationTableItem.HK_P0PreBolt, TableType.MainTable), new ColValue("BoltPreloadedForce", fc, false, "class=\"right\" "), false);
            // The slip resistance header ("P","SL") reads the BoltShearResistance property, the
            // same property the standard bolt builder shows under ("P","s").
            repTabMan.RegCol(new ColValHead("P", "SL", fcSign, "PreBoltSlipResHK", ExplanationTableItem.HK_PslPreBolt, TableType.MainTable), new ColValue("BoltShearResistance", fc, false, "class=\"right\" "), false);
            // The interaction column reads InteractionTensionShear and is the only utilization
            // column. Like the shear force column, it passes isBoltShear.
            repTabMan.RegCol(new ColValHead("Ut", "ts", chcSign, "UtilizationTensShearIS", ExplanationTableItem.HK_Utts, TableType.MainTable), new ColValue("InteractionTensionShear", chc, false, "class=\"right\" "), isBoltShear);
            // Detailing goes through RegBaseCol gated by isDetailing, as in the non-fire layouts
            // of the bolt and weld builders.
            repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable), new ColValue("Detailing", bYNc, false, "class=\"right\" "), isDetailing);
            repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, "class=\"right\" "), false);
        }
    }
}
