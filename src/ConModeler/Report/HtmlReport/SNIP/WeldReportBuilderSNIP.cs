/*
 * Sets the column layout of the SNIP weld result table. The constructor passes the results and the
 * shared report state to SpecialReportBuilder and fixes the output type to WELD. RegisterColumns
 * registers the columns in display order through repTabMan, choosing between a fire and a non-fire
 * layout from the analysis check in the connection header. Each column pairs a header, either a
 * plain name or a symbol with a subscript and explanation entry, with a value column.
 */
using System.Collections.Generic;
using System.Resources;
using System.Text;
using System.Windows;
using GALVENO.UI.Common.Converters;
using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using SyneLin.OpenModel;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.SNIP
{
    /// <summary>
    /// Report builder for weld profiles
    /// </summary>
    public class WeldReportBuilderSNIP : SpecialReportBuilder
    {

        #region Construction

        /// <summary>
        /// The output type is fixed here, so callers pass only the results and the shared report
        /// objects.
        /// </summary>
        public WeldReportBuilderSNIP(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable,
            bool explanation) : base(results, report, model, explanationTable, explanation, ConnOutputType.WELD)
        {
        }
        #endregion
        #region Methods
        public override void RegisterColumns()
        {
            // The editor must implement IConnectionDataRepository. If it does not, the as cast
            // gives null and reading DataWs throws.
            if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck ==
                ConnectionHeaderData.AnalysisCheckType.FIRE)
            {
                // Columns appear in the order they are registered. The first three show names: the
                // item, the joined edge and the electrode material.
                repTabMan.RegCol(
                new ColNameHead("Item", TableType.MainTable),
                new ColValue("Name", scc, false, "class=\"right\" "));
                repTabMan.RegCol(
                new ColNameHead("Edge", TableType.MainTable),
                new ColValue("JoinedItemName", scc, false, "class=\"right\" "));
                repTabMan.RegCol(
                    new ColNameHead("Electrode", TableType.MainTable),
                    new ColValue("MaterialName", scc, false, "class=\"right\" "));

                // For symbol headers, the first two arguments give the symbol and its subscript,
                // here k and f for the leg size. The later arguments give the tooltip key and the
                // explanation-table entry.
                repTabMan.RegCol(
                    new ColValHead("k", "f", thcSign, "weldLegSize", ExplanationTableItem.WldLegSize, TableType.MainTable),
                    new ColValue("LegSizeStr", scc, false, "class=\"right\" "));

                repTabMan.RegCol(
                    new ColValHead("l", null, thcSign, "WeldL_SNIP", ExplanationTableItem.WldLen, TableType.MainTable),
                    new ColValue("Length", plc, false, "class=\"right\" "));

                repTabMan.RegCol(
                    new ColValHead("l", "we", thcSign, "WeldLwe_SNIP", ExplanationTableItem.WldLenWe, TableType.MainTable),
                    new ColValue("LengthElemReduced", plc, false, "class=\"right\" "));


                // The temperature column exists only in the fire layout, between the weld geometry
                // and the load case.
                repTabMan.RegCol(
                             new ColValHead("θ", null, tempSign, "FireTemperature", ExplanationTableItem.Temperature, TableType.MainTable),
                             new ColValue("FireTemperature", temp, true, "class=\"right\" "));

                repTabMan.RegCol(
                    new ColNameHead("Loads", TableType.MainTable),
                    new ColValue("LoadCase", scc, false, "class=\"right\" "));

                repTabMan.RegCol(
                    new ColValHead("N", null, fcSign, "Nweld_SNIP", ExplanationTableItem.WldN, TableType.MainTable),
                    new ColValue("Fn", fc, false, "class=\"right\" "));

                // The fire layout labels the checks "Ut" with subscripts "wm" and "bm". The
                // non-fire layout uses "U" with "twm" and "tbm" but the same tooltip keys and
                // explanation items, so the two headers look different for the same quantity.
                repTabMan.RegCol(
                    new ColValHead("Ut", "wm", chcSign, "UtilizationWeldMetal", ExplanationTableItem.Utwm, TableType.MainTable),
                    new ColValue("UnityCheckWeld", chc, true, "class=\"right\" "));
                repTabMan.RegCol(
                    new ColValHead("Ut", "bm", chcSign, "UtilizationBaseMetal", ExplanationTableItem.Utbm, TableType.MainTable),
                    new ColValue("UnityCheckBaseMetal", chc, true, "class=\"right\" "));
                // The fire layout has no Detailing column, and Status closes the table.
                repTabMan.RegCol(
                    new ColNameHead("Status", TableType.MainTable),
                    new ColValue("CheckStatus", csc, false, "class=\"right\" "));

            }
            else
            {
                // The first six columns repeat the fire layout exactly, so a change to one of them
                // should be made in both branches.
                repTabMan.RegCol(
                new ColNameHead("Item", TableType.MainTable),
                new ColValue("Name", scc, false, "class=\"right\" "));
                repTabMan.RegCol(
                new ColNameHead("Edge", TableType.MainTable),
                new ColValue("JoinedItemName", scc, false, "class=\"right\" "));
                repTabMan.RegCol(
                    new ColNameHead("Electrode", TableType.MainTable),
                    new ColValue("MaterialName", scc, false, "class=\"right\" "));

                repTabMan.RegCol(
                    new ColValHead("k", "f", thcSign, "weldLegSize", ExplanationTableItem.WldLegSize, TableType.MainTable),
                    new ColValue("LegSizeStr", scc, false, "class=\"right\" "));

                repTabMan.RegCol(
                    new ColValHead("l", null, thcSign, "WeldL_SNIP", ExplanationTableItem.WldLen, TableType.MainTable),
                    new ColValue("Length", plc, false, "class=\"right\" "));

                repTabMan.RegCol(
                    new ColValHead("l", "we", thcSign, "WeldLwe_SNIP", ExplanationTableItem.WldLenWe, TableType.MainTable),
                    new ColValue("LengthElemReduced", plc, false, "class=\"right\" "));

                repTabMan.RegCol(
                    new ColNameHead("Loads", TableType.MainTable),
                    new ColValue("LoadCase", scc, false, "class=\"right\" "));

                repTabMan.RegCol(
                    new ColValHead("N", null, fcSign, "Nweld_SNIP", ExplanationTableItem.WldN, TableType.MainTable),
                    new ColValue("Fn", fc, false, "class=\"right\" "));

                repTabMan.RegCol(
                    new ColValHead("U", "twm", chcSign, "UtilizationWeldMetal", ExplanationTableItem.Utwm, TableType.MainTable),
                    new ColValue("UnityCheckWeld", chc, true, "class=\"right\" "));
                repTabMan.RegCol(
                    new ColValHead("U", "tbm", chcSign, "UtilizationBaseMetal", ExplanationTableItem.Utbm, TableType.MainTable),
                    new ColValue("UnityCheckBaseMetal", chc, true, "class=\"right\" "));
                // Unlike the other columns, Detailing is registered through RegBaseCol and takes
                // isDetailing, so whether it appears depends on that flag.
                repTabMan.RegBaseCol(
                    new ColNameHead("Detailing", TableType.MainTable),
                    new ColValue("Detailing", bYNc, false, "class=\"right\" "),
                   isDetailing);

                // Status stays the last column in both layouts.
                repTabMan.RegCol(
                    new ColNameHead("Status", TableType.MainTable),
                    new ColValue("CheckStatus", csc, false, "class=\"right\" "));
            }

        }
        #endregion 
    }
}
