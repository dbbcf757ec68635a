/*
 * Appends analysis result sections and a code-setup table to an HTML report held in a
 * StringBuilder, choosing sections by the connection's analysis check type. Both report methods
 * read that check type from the model's editor, cast to IConnectionDataRepository, and call the
 * CommonReports table writers. The code-specific parts go to the injected report generator.
 * AddCodeSetup writes a header row, builds the code setup object from its type id through the
 * Unity container, lets the generator append the value rows, then closes the table and its
 * wrapper.
 */
namespace ConModeler.Report.HtmlReport
{
	using ConModeler.Properties;
	using ConModeler.Report.HtmlReport.Common;
	using ConModeler.Report.HtmlReport.Common.ReportHelpers;
	using SyneLin.Connections.Data;
	using System.Collections.Generic;
	using System.Text;
	using Unity;
	using ConModeler.ConnectionPlugIn;

	public class CheckResultsReport : ICodeDependentReport
	{
		/// <summary>
		/// Supplied at construction and used for the code-dependent result tables and the code
		/// setup rows.
		/// </summary>
		private IReportGenerator reportFasade;

		public CheckResultsReport(IReportGenerator reportFasade)
		{
			this.reportFasade = reportFasade;
		}
		public void CreateDetailedReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
		{
			// Normal, Cutting, TotalCapacity and FullBimCode get the resistance sections, and
			// Stiffness is handled by the block below. Any other check type adds nothing to the
			// report.
			if (((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Normal) ||
				((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Cutting) ||
				((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.TotalCapacity) ||
				((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.FullBimCode))
			{

				// In the detailed report the total capacity table comes before the summary, while
				// the one-page report writes it after.
				if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.TotalCapacity)
				{
					CommonReports.AddResTableTotalCapacity(report, model);
				}

				CommonReports.AddResTableSummary(report, model);

				// The plate tables and result pictures are written only when the setup asks for
				// plate results.
				if (model.Setup.ResPlates)
				{
					CommonReports.AddResTablePlate(report, model, explanationTable);
					CommonReports.AddResTableDeformationPlate(report, model, explanationTable);
					CheckResultsReportHelper.AddResultConnectionPictures(report, model);
				}

				// The code-dependent tables sit between the plate section and the buckling table.
				this.reportFasade.GenerateReport(report, model, explanationTable);

				CommonReports.AddResTableBuckling(report, model);
			}

			if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Stiffness)
			{
				CommonReports.AddResTableStiffness(report, model, explanationTable);
				CommonReports.AddResTableStiffnessAxial(report, model);
			}
		}

		public void CreateOnePageReport(StringBuilder report, ConnItemReportModel model)
		{
			// FullBimCode is not listed here, unlike in the detailed report, so that check type
			// gives an empty one-page section.
			if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Normal || 
				(model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Cutting ||
				(model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.TotalCapacity)
			{
				CommonReports.AddResTableSummary(report, model);
				if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.TotalCapacity)
				{
					CommonReports.AddResTableTotalCapacity(report, model);
				}
			}

			if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Stiffness)
			{
				// The one-page variant has no explanation table, so null is passed.
				CommonReports.AddResTableStiffness(report, model, null);
				CommonReports.AddResTableStiffnessAxial(report, model);
			}
		}

		public void AddCodeSetup(StringBuilder sb, ConnReportModel model, IUnityContainer container, ConnItemReportModel itemModel)
		{
			var resManager = Properties.Resources.ResourceManager;
			// This method writes no opening table tag, so the closing table tag below pairs with
			// what the header helper writes inside this div.
			sb.AppendLine("<div class=\"nobreak\">");
			ConnReportHelper.AppendHeaderTableLine(1, sb, resManager.GetString("CodeSettings", model.RequiredCulture), model.RequiredCulture, new object[]
			{
					resManager.GetString("Item", model.RequiredCulture),
					resManager.GetString("Value", model.RequiredCulture),
					resManager.GetString("Unit", model.RequiredCulture),
					resManager.GetString("Reference", model.RequiredCulture)
			});

			var codeSetupItem = new CodeSetupFactory(container).CreateType(model.Data.MainData.CodeSetup.TypeId);
			this.reportFasade.AppendCodeSetupValues(sb, model, codeSetupItem);

			sb.AppendLine("</table>");
			sb.AppendLine("</div>");
		}
	}
}
