/*
 * Defines the CSA-style results table for concrete blocks. The constructor hands the results and
 * the shared report objects to SpecialReportBuilder with the fixed ConcreteBlockNoDesign output
 * type. RegisterColumns then declares the main-table columns, each pairing a header with the
 * result property it reads.
 */
using System.Collections.Generic;
using System.Text;

using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.CAN
{
	public class ConcreteBlockReportBuilderCAN : SpecialReportBuilder
	{
		/// <summary>
		/// Creates a report builder for concrete bloc results in CSA style.
		/// </summary>
		public ConcreteBlockReportBuilderCAN(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation)
		  : base(results, report, model, explanationTable, explanation, ConnOutputType.ConcreteBlockNoDesign)
		{ }

		/// <summary>
		/// Registers, in this order: item name, load case, the two areas A1 and A2 (read from Aeff
		/// and Aeff2), average stress, Fp, utilization and status. Each ColValHead also names the
		/// explanation-table entry for its symbol.
		/// </summary>
		public override void RegisterColumns()
		{
			repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable),
			  new ColValue("Name", scc), false);
			repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable),
			  new ColValue("LoadCase", scc), false);
			repTabMan.RegCol(new ColValHead("A", "1", pllcSign, "CISC_A1", ExplanationTableItem.CISC_A1, TableType.MainTable),
			  new ColValue("Aeff", pllc), false);
			repTabMan.RegCol(new ColValHead("A", "2", pllcSign, "CISC_A2", ExplanationTableItem.CISC_A2, TableType.MainTable),
			  new ColValue("Aeff2", pllc), false);
			repTabMan.RegCol(new ColValHead("σ", null, scSign, "CISC_sigma", ExplanationTableItem.Sigma, TableType.MainTable),
			  new ColValue("AverageStress", sc, true), false);
			// The Fp column, with tooltip key CISC_fpmax, reads the Fck property of the result
			// data.
			repTabMan.RegCol(new ColValHead("F", "p", scSign, "CISC_fpmax", ExplanationTableItem.CISC_Fp, TableType.MainTable),
			  new ColValue("Fck", sc), false);
			repTabMan.RegCol(new ColValHead("Ut", null, chcSign, "Utilization", ExplanationTableItem.Ut, TableType.MainTable),
			  new ColValue("UnityCheckStress", chc, true), false);
			repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable),
			  new ColValue("CheckStatus", csc), false);
		}
	}
}
