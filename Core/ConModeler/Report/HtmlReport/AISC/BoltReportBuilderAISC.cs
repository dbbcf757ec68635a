/*
 * Registers the columns of the AISC bolt results table with the inherited table manager repTabMan.
 * Each column pairs a header with a value read from a named result property. Force, resistance and
 * unity-check columns take their formats and signs from inherited fields. Shear and bearing
 * columns get the inherited isBoltShear flag, and the grade column gets showBAName.
 */
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.AISC
{
    /// <summary>
    /// The bolts' table of the report by AISC 360: each bolt's forces, resistances, unity checks and status in each load case.
    /// </summary>
    public class BoltReportBuilderAISC : ConnectorReportBuilder
    {
        /// <summary>
        /// Forwards every argument to ConnectorReportBuilder unchanged and keeps no state of its
        /// own.
        /// </summary>
        public BoltReportBuilderAISC(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType)
            : base(results, report, model, explanationTable, explanation, boltOutputType)
        {
        }

        public override void RegisterColumns()
        {
            // Unlike the other columns, this value names an empty property and passes null instead
            // of scc.
            repTabMan.RegCol(new ColNameHead("ShapeCaption"), new ColValue("", null, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", scc, false, rclass), false);
            repTabMan.RegCol(new ColNameHead("GradeCaption"), new ColValue("BoltAssemblyName", scc, false, rclass), showBAName);
            repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", scc, false, rclass), false);
            // In this table, the tension force, shear force, tension and shear unity checks pass
            // true as the third ColValue argument; resistances and the interaction column pass
            // false.
            repTabMan.RegCol(new ColValHead("F", "t", fcSign, "BoltTensionForce", ExplanationTableItem.FtEd), new ColValue("BoltTensionForce", fc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("V", null, fcSign, "BoltShearForce", ExplanationTableItem.V), new ColValue("BoltShearForce", fc, true, rclass), isBoltShear);
            repTabMan.RegCol(new ColValHead("R", "n,t", fcSign, "BoltTensionResistance", ExplanationTableItem.FtRd), new ColValue("BoltTensionResistance", fc, false, rclass), false);
            repTabMan.RegCol(new ColValHead("R", "n,v", fcSign, "BoltShearResistance", ExplanationTableItem.FvRd), new ColValue("BoltShearResistance", fc, false, rclass), isBoltShear);
            repTabMan.RegCol(new ColValHead("R", "n,b", fcSign, "BoltBearingResistance", ExplanationTableItem.FbRd), new ColValue("BoltBearingResistance", fc, false, rclass), isBoltShear);
            repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, "UtilizationTens", ExplanationTableItem.Utt), new ColValue("UnityCheckTension", chc, true, rclass), false);
            repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, "UtilizationShear", ExplanationTableItem.Uts), new ColValue("UnityCheckShearMax", chc, true, rclass), isBoltShear);
            repTabMan.RegCol(new ColValHead("Ut", "ts", chcSign, "UtilizationTensShear", ExplanationTableItem.Utts), new ColValue("InteractionTensionShear", chc, false, rclass), isBoltShear);
            // Detailing alone goes through RegBaseCol and formats its value with bYNc, under the
            // inherited isDetailing flag.
            repTabMan.RegBaseCol(new ColNameHead("Detailing"), new ColValue("Detailing", bYNc, false, rclass), isDetailing);
            // Status alone uses the RegCol overload without a trailing flag.
            repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", csc, false, rclass));
        }
    }
}
