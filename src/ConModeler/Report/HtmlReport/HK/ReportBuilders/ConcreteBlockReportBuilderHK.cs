/*
 * Registers the concrete block check columns for the HK report. The constructor fixes the output
 * type to ConnOutputType.glbl_concrete_block, so callers pass only the results and the shared
 * report objects. All ten columns go into the main table, and every RegCol here passes false as
 * its last argument.
 */
using System.Collections.Generic;
using System.Text;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.HK.ReportBuilders
{
	/// <summary>
	/// ConcreteBlockReportBuilderHK
	/// </summary>
	public class ConcreteBlockReportBuilderHK : SpecialReportBuilder
	{
		/// <summary>
		/// ConcreteBlockReportBuilderHK constructor
		/// </summary>
		public ConcreteBlockReportBuilderHK(IEnumerable<ConModeler.ConnectionPlugIn.BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation) :
			base(results, report, model, explanationTable, explanation, ConnOutputType.glbl_concrete_block)
		{
		}

		/// <summary>
		/// RegisterColumns
		/// </summary>
		public override void RegisterColumns()
		{
			repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", scc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColNameHead("Concrete", TableType.MainTable), new ColValue("ConcreteGrade", scc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", scc, false, "class=\"right\" "), false);
			// The offset, effective area and stress columns use their own converters and signs
			// (plc, pllc, sc), and their explanation entries are IS_ items rather than HK_ ones.
			repTabMan.RegCol(new ColValHead("c", null, plcSign, "OffsetC_IS", ExplanationTableItem.IS_OffsetC, TableType.MainTable), new ColValue("EffAreaOffset", plc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("N", "c", fcSign, "CompForce", ExplanationTableItem.IS_Nc, TableType.MainTable), new ColValue("Nsd", fc, false, "class=\"right\" "), false);
			// The effective area is read from the Aeff2 property.
			repTabMan.RegCol(new ColValHead("A", "eff", pllcSign, "Aeff_IS", ExplanationTableItem.IS_Aeff, TableType.MainTable), new ColValue("Aeff2", pllc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("σ", null, scSign, "SigmaC_IS", ExplanationTableItem.IS_SigmaC, TableType.MainTable), new ColValue("AverageStress", sc, false, "class=\"right\" "), false);
			repTabMan.RegCol(new ColValHead("ω", null, scSign, "CrtBearResW_IS", ExplanationTableItem.IS_CrtBearResW, TableType.MainTable), new ColValue("CrtBearingStrength", sc, false, "class=\"right\" "), false);
			// Utilization reads UnityCheckStress with chc and is the only column here whose
			// ColValue third argument is true.
			repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut, TableType.MainTable), new ColValue("UnityCheckStress", chc, true, "class=\"right\" "), false);
			repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", csc, false, "class=\"right\" "), false);
		}
	}
}
