/*
 * Produces the Canadian weld results table. The constructor fixes the WeldCan output type and
 * forwards the results and the shared report objects to SpecialReportBuilder. RegisterColumns
 * declares the columns in display order. The Canadian facade builds this table from the model's
 * weld results, after the bolt and anchor tables.
 */
using System.Collections.Generic;
using System.Text;

using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.CAN
{
	public class WeldReportBuilderCAN : SpecialReportBuilder
	{
		/// <summary>
		/// Creates weld results builder for Canadian code. It creates subtable with weld results.
		/// </summary>
		/// <param name="results">The results.</param>
		/// <param name="report">The report.</param>
		/// <param name="model">The model.</param>
		/// <param name="explanationTable">The explanation table.</param>
		/// <param name="explanation">if set to <c>true</c> [explanation].</param>
		public WeldReportBuilderCAN(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
		  : base(results, report, model, explanationTable, explanation, ConnOutputType.WeldCan)
		{ }

		/// <summary>
		/// Column order: weld name, joined edge, material, weld size Th, leg size Ls, length L,
		/// critical element length Lc, load case, force Fw, resistance Vr, utilization, detailing
		/// and status.
		/// </summary>
		public override void RegisterColumns()
		{
			repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable),
			  new ColValue("Name", scc), false);
			repTabMan.RegCol(new ColNameHead("Edge", TableType.MainTable),
			  new ColValue("JoinedItemName", scc), false);
			repTabMan.RegCol(new ColNameHead("MaterialCaption", TableType.MainTable),
			  new ColValue("MaterialName", scc), false);
			// Th and Ls are bound to the string properties DesignedThicknessStr and LegSizeStr,
			// while the two length columns read numeric properties through plc.
			repTabMan.RegCol(new ColValHead("T", "h", thcSign, "WeldSizeTTT", ExplanationTableItem.Th, TableType.MainTable),
			  new ColValue("DesignedThicknessStr", scc), false);
			repTabMan.RegCol(new ColValHead("L", "s", thcSign, "LegSizeCaptionTT", ExplanationTableItem.Ls, TableType.MainTable),
			  new ColValue("LegSizeStr", scc), false);
			repTabMan.RegCol(new ColValHead("L", null, thcSign, "Length", ExplanationTableItem.L, TableType.MainTable),
			  new ColValue("Length", plc), false);
			repTabMan.RegCol(new ColValHead("L", "c", thcSign, "CritElemLengthCaptionTT", ExplanationTableItem.Lc, TableType.MainTable),
			  new ColValue("LengthElem", plc), false);
			repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable),
			  new ColValue("LoadCase", scc), false);
			// Fw reads the Fn property and Vr reads Rnd, so the header symbols and the bound
			// property names differ.
			repTabMan.RegCol(new ColValHead("F", "w", fcSign, "WeldForceElem", ExplanationTableItem.Fw, TableType.MainTable),
			  new ColValue("Fn", fc, true), false);
			repTabMan.RegCol(new ColValHead("V", "r", fcSign, "WeldResistance", ExplanationTableItem.Vrw, TableType.MainTable),
			  new ColValue("Rnd", fc), false);
			repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut, TableType.MainTable),
			  new ColValue("UnityCheckStress", chc, true), false);
			// As in the preloaded bolt table, Detailing uses RegBaseCol and passes isDetailing; it
			// sits just before Status.
			repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable),
			  new ColValue("Detailing", bYNc), isDetailing);
			repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable),
			  new ColValue("CheckStatus", csc), false);
		}
	}
}
