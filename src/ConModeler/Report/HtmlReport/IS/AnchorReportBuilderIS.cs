/*
 * Registers the main-table columns of the IS anchor report: shape, item, load case, and the bolt
 * tension and shear forces. Unlike the other IS builders, column value names come from lambdas
 * over the first result cast to IAnchorCheckResData, passed through
 * AnchorageCalculationDecorator.GetPropertyName, rather than from ColNames constants. No
 * resistance, utilization or status column is registered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;

namespace ConModeler.Report.HtmlReport.IS
{
	public class AnchorReportBuilderIS : ConnectorReportBuilder
	{
		public AnchorReportBuilderIS(IEnumerable<BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType) :
			base(boltResults, report, model, explanationTable, explanation, boltOutputType)
		{
			// Assigned after the base constructor has run, so it replaces whatever value base
			// construction left.
			AddWarningMessage = false;
		}

		public override void RegisterColumns()
		{
			// Used only inside the lambdas below that name the bound properties.
			var defaultResult = results.FirstOrDefault() as IAnchorCheckResData;
			repTabMan.RegCol(new ColNameHead(ColNames.ShapeCaption, TableType.MainTable), new ColValue(string.Empty, null, false, rclass));
			repTabMan.RegCol(new ColNameHead(ColNames.Item, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.Name), scc, false, rclass));
			repTabMan.RegCol(new ColNameHead(ColNames.Loads, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.LoadCase), scc, false, rclass));
			repTabMan.RegCol(new ColValHead("T", "b", fcSign, AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltTensionForce), ExplanationTableItem.IS_Tb, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltTensionForce), fc, true, rclass), false);
			repTabMan.RegCol(new ColValHead("V", "sb", fcSign, AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltShearForce), ExplanationTableItem.IS_Vsb, TableType.MainTable), new ColValue(AnchorageCalculationDecorator.GetPropertyName(() => defaultResult.BoltShearForce), fc, true, rclass), false);
		}
	}
}
