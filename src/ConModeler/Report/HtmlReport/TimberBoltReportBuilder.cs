/*
 * Report builder for timber bolt checks. It keeps the connector builder's behavior but switches
 * off the warning message and registers its own columns for shape, item, grade, load case, shear
 * force and angle.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;
using System.Collections.Generic;
using System.Text;

namespace ConModeler.Report.HtmlReport
{
    public class TimberBoltReportBuilder : ConnectorReportBuilder
    {

        //constructor
        public TimberBoltReportBuilder( IEnumerable<BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model,
                                        IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType)
            : base (boltResults, report, model, explanationTable, explanation, boltOutputType)
        {
            AddWarningMessage = false;
        }

        /// <summary>
        /// RegCol keeps a column only if its property is in the visible list, the list is empty, or
        /// the visibility argument is true, so the grade column follows showBAName. The V and α
        /// headers carry explanation items that feed the explanation output.
        /// </summary>
        public override void RegisterColumns()
        {
            repTabMan.RegCol(new ColNameHead("ShapeCaption"), new ColValue(string.Empty, null, false, "class=\"right\" "));
            repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", scc, false, "class=\"right\" "));
            repTabMan.RegCol(new ColNameHead("GradeCaption"), new ColValue("BoltAssemblyName", scc, false, "class=\"right\" "), showBAName);
            repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", scc, false, "class=\"right\" "));
            repTabMan.RegCol(new ColValHead("V", null, fcSign, "BoltShearForce", ExplanationTableItem.V), new ColValue("BoltShearForce", fc, true, "class=\"right\" "));
            repTabMan.RegCol(new ColValHead("α", null, angleSign, "AngleTimb", ExplanationTableItem.AngleTimb), new ColValue("Angle", an, true, "class=\"right\" "));
        }
    }
}
