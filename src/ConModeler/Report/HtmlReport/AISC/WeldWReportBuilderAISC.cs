/*
 * Registers the weld table columns of the AISC report on repTabMan, and passes WeldTable to the
 * base as the fixed output type. ReportsFasadeAISC sets subcode through IAmericanSubcode before
 * the table is built. The subcode decides the resistance header text and its explanation item, and
 * the model's analysis check decides whether a fire temperature column is added.
 */
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using ConModeler.Report.HtmlReport.AISC.ReportBuilders;
using SyneLin.WsLibCssService;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace ConModeler.Report.HtmlReport.AISC
{
	/// <summary>
	/// Special report builder for Welds
	/// </summary>
	public class WeldWReportBuilderAISC : SpecialReportBuilder, IAmericanSubcode
	{
		public AmericanSubcode subcode { get; set; }
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="results">results</param>
		/// <param name="report">report</param>
		/// <param name="model">model</param>
		/// <param name="explanationTable">explanationTable</param>
		/// <param name="explanation">explanation</param>
		public WeldWReportBuilderAISC(IEnumerable<BaseCheckResData> results,
			StringBuilder report,
			ConnItemReportModel model,
			IList<ExplanationTableItem> explanationTable, bool explanation) :
			base(results, report, model, explanationTable, explanation, ConnOutputType.WeldTable)
		{
		}

		/// <summary>
		/// AISC of Column registration
		/// </summary>
		public override void RegisterColumns()
		{
			this.repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", this.scc));
			this.repTabMan.RegCol(new ColNameHead("Edge"), new ColValue("JoinedItemName", this.scc));
			this.repTabMan.RegCol(new ColNameHead("Xu"), new ColValue("MaterialName", this.scc));
			// Throat thickness and leg size read the string properties DesignedThicknessStr and
			// LegSizeStr through scc, while both lengths are numeric values formatted through plc.
			this.repTabMan.RegCol(new ColValHead("t", "w", this.thcSign, "ThroatThicknessWeld", ExplanationTableItem.Th), new ColValue("DesignedThicknessStr", this.scc));
			this.repTabMan.RegCol(new ColValHead("w", null, this.thcSign, "LegSizeCaptionTT", ExplanationTableItem.Ls), new ColValue("LegSizeStr", this.scc));
			this.repTabMan.RegCol(new ColValHead("L", null, this.thcSign, "WeldLength", ExplanationTableItem.L), new ColValue("Length", this.plc));
			this.repTabMan.RegCol(new ColValHead("L", "c", this.thcSign, "WeldLengthElem", ExplanationTableItem.Lc), new ColValue("LengthElem", this.plc));
			// The temperature column θ appears only for a fire analysis check, and it sits between
			// the weld lengths and the load case.
			if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Fire)
				this.repTabMan.RegCol(new ColValHead("θ", null, this.tempSign, "FireTemperature", ExplanationTableItem.Temperature), new ColValue("FireTemperature", this.temp, true));
			this.repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", this.scc));
			this.repTabMan.RegCol(new ColValHead("F", "n", this.fcSign, "WeldForceElem", ExplanationTableItem.Fn), new ColValue("Fn", this.fc, true));
			// The header text comes from GetSubcodeResistanceString, applied to R with subscript n
			// and the subcode. The explanation item is FnRd_Lrfd only for AISC_10; AISC_16,
			// BRITISH and EUROPEAN all get FnRd_Asd.
			this.repTabMan.RegCol(new ColValHead(ConnReportHelper.GetSubcodeResistanceString(ProtocolHelpersCs.WriteSubscriptValue("R", "n"), subcode, false), null, this.fcSign, "WeldResistanceAISC", subcode == AmericanSubcode.AISC_10 ? ExplanationTableItem.FnRd_Lrfd : ExplanationTableItem.FnRd_Asd), new ColValue("Rnd", this.fc));
			this.repTabMan.RegCol(new ColValHead("Ut", null, this.chcSign, "Utilization", ExplanationTableItem.Ut), new ColValue("UnityCheckStress", this.chc, true));
			// Detailing uses RegBaseCol and is tied to isDetailing, in the same way as in the
			// preloaded bolt table.
			this.repTabMan.RegBaseCol(new ColNameHead("Detailing"), new ColValue("Detailing", this.bYNc), this.isDetailing);
			this.repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", this.csc));
		}
	}
}
