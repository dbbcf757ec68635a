/*
 * Registers the columns of the IS concrete block check report. Item, concrete grade and load case
 * come first, and stress σ_c, bearing strength ω, utilization and status come last. The middle
 * columns depend on the CrtCompCheckIS setting read from the first result. With MacCrackingAllowed
 * the table shows offset c, compression N_c and effective area A_eff. Otherwise it shows N_c and
 * area A_2, bound to Aeff2.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.Plugin;
using PrideZa.ConnectionBasicTypes;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.Converters;
using PrideZa.ConnectionBasicTypes.Data;
using System.Resources;
using PrideZa.ConnectionPlugIn;
using SyneLin.WsLibCssService;

namespace ConModeler.Report.HtmlReport.IS.ReportBuilders
{
	public class ConcreteBlockReportBuilderIS : SpecialReportBuilder
	{
		/// <summary>
		/// Fixes the output type to ConcreteBlock instead of taking it as a parameter, as the
		/// connector builders do.
		/// </summary>
		public ConcreteBlockReportBuilderIS(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation) :
			base(results, report, model, explanationTable, explanation, PrideZa.ConnectionBasicTypes.Data.ConnOutputType.ConcreteBlock)
		{
		}

		public override void RegisterColumns()
		{
			// No shape caption column is registered here, unlike in the bolt and anchor builders.
			repTabMan.RegCol(new ColNameHead(ColNames.Item, TableType.MainTable), new ColValue(ColNames.Name, scc, false, rclass), false);
			repTabMan.RegCol(new ColNameHead(ColNames.Concrete, TableType.MainTable), new ColValue(ColNames.ConcreteGrade, scc, false, rclass), false);
			repTabMan.RegCol(new ColNameHead(ColNames.Loads, TableType.MainTable), new ColValue(ColNames.LoadCase, scc, false, rclass), false);

			// Only the first result is inspected, so its CrtCompCheckIS value decides the layout
			// for every row of the table.
			if ((results.FirstOrDefault() as IConcreteBlockFormulasContext).CrtCompCheckIS == CrtCompCheckIS.MacCrackingAllowed)
			{
				repTabMan.RegCol(new ColValHead("c", null, plcSign, ColNames.OffsetC_IS, ExplanationTableItem.IS_OffsetC, TableType.MainTable), new ColValue(ColNames.EffAreaOffset, plc, false, rclass), false);
				repTabMan.RegCol(new ColValHead("N", "c", fcSign, ColNames.CompForce, ExplanationTableItem.IS_Nc, TableType.MainTable), new ColValue(ColNames.Nsd, fc, false, rclass), false);
				repTabMan.RegCol(new ColValHead("A", "eff", pllcSign, ColNames.Aeff_IS, ExplanationTableItem.IS_Aeff, TableType.MainTable), new ColValue(ColNames.Aeff, pllc, false, rclass), false);
			}
			else
			{
				repTabMan.RegCol(new ColValHead("N", "c", fcSign, ColNames.CompForce, ExplanationTableItem.IS_Nc, TableType.MainTable), new ColValue(ColNames.Nsd, fc, false, rclass), false);
				// The A_2 header reuses the Aeff_IS description and the IS_Aeff explanation, but
				// its value comes from Aeff2 rather than Aeff.
				repTabMan.RegCol(new ColValHead("A", "2", pllcSign, ColNames.Aeff_IS, ExplanationTableItem.IS_Aeff, TableType.MainTable), new ColValue(ColNames.Aeff2, pllc, false, rclass), false);
			}

			repTabMan.RegCol(new ColValHead("σ", "c", scSign, ColNames.SigmaC_IS, ExplanationTableItem.IS_SigmaC, TableType.MainTable), new ColValue(ColNames.AverageStress, sc, false, rclass), false);
			repTabMan.RegCol(new ColValHead("ω", null, scSign, ColNames.CrtBearResW_IS, ExplanationTableItem.IS_CrtBearResW, TableType.MainTable), new ColValue(ColNames.CrtBearingStrength, sc, false, rclass), false);
			repTabMan.RegCol(new ColValHead("Ut", null, chcSign, ColNames.Utilization, ExplanationTableItem.Ut, TableType.MainTable), new ColValue(ColNames.UnityCheckStress, chc, true, rclass), false);
			repTabMan.RegCol(new ColNameHead(ColNames.Status, TableType.MainTable), new ColValue(ColNames.CheckStatus, csc, false, rclass), false);
		}
	}
}
