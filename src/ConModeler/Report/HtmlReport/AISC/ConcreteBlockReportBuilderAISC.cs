/*
 * Builds the concrete block table of the AISC report by registering its columns on repTabMan, and
 * passes ConcreteBlockTable to the SpecialReportBuilder base as the output type. It does not
 * implement IAmericanSubcode, unlike the weld and preloaded bolt builders, so its columns stay the
 * same whatever design subcode ReportsFasadeAISC reads.
 */
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;

namespace ConModeler.Report.HtmlReport.AISC
{
	/// <summary>
	/// Special report builder for concrete block AISC
	/// </summary>
	public class ConcreteBlockReportBuilderAISC : SpecialReportBuilder
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="results">results</param>
		/// <param name="report">report</param>
		/// <param name="model">model</param>
		/// <param name="explanationTable">explanationTable</param>
		/// <param name="explanation">explanation</param>
		public ConcreteBlockReportBuilderAISC(IEnumerable<BaseCheckResData> results,
			StringBuilder report,
			ConnItemReportModel model,
			IList<ExplanationTableItem> explanationTable, bool explanation) :
			base(results, report, model, explanationTable, explanation, ConnOutputType.ConcreteBlockTable)
		{
		}

		/// <summary>
		/// AISC of Column registration
		/// </summary>
		public override void RegisterColumns()
		{
			// Each RegCol pairs a header with a ColValue that names the result property to read
			// and the converter that formats it. The first two columns are plain text through scc.
			this.repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", this.scc));
			this.repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", this.scc));
			this.repTabMan.RegCol(new ColValHead("A", "1", this.pllcSign, "Area1", ExplanationTableItem.A1), new ColValue("Aeff", this.pllc));
			this.repTabMan.RegCol(new ColValHead("A", "2", this.pllcSign, "Area2", ExplanationTableItem.A2), new ColValue("Aeff2", this.pllc));
			// The σ header uses the MaxElementStress tooltip key, while the value shown comes from
			// the AverageStress property.
			this.repTabMan.RegCol(new ColValHead("σ", null, this.scSign, "MaxElementStress", ExplanationTableItem.Sigma), new ColValue("AverageStress", this.sc, true));
			this.repTabMan.RegCol(new ColValHead("Ut", null, this.chcSign, "Utilization", ExplanationTableItem.Ut), new ColValue("UnityCheckStress", this.chc));
			this.repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", this.csc));

		}
	}
}
