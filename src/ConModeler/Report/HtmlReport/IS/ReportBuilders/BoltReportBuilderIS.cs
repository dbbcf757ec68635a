/*
 * Registers the columns of the IS bolt check report on repTabMan, with the layout chosen by the
 * connection's analysis check type. For a fire check, every column goes into the main table,
 * including bolt grade, temperature θ and the tension, shear and bearing resistances. For any
 * other check, the main table holds forces, bearing resistance, utilizations, detailing and
 * status. Grade and the tension and shear resistances then go into the design-data table. Headers
 * of the resistance and interaction columns carry the IS resource manager together with a resource
 * key.
 */
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Plugin;
using PrideZa.ConnectionPlugIn;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.Converters;
using SyneLin.WsLibCssService;
using System.CodeDom;
using System.Resources;

namespace ConModeler.Report.HtmlReport.IS.ReportBuilders
{
	public class BoltReportBuilderIS : ConnectorReportBuilder
	{
		public BoltReportBuilderIS(IEnumerable<BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, PrideZa.ConnectionBasicTypes.Data.ConnOutputType boltOutputType) :
			base(boltResults, report, model, explanationTable, explanation, boltOutputType)
		{
		}

		public override void RegisterColumns()
		{
			// resource manager
			CodeObjFactory codeFac = new CodeObjFactory(CodeType.IS);
			// Obtained from a factory created for the IS code, and passed with a key such as
			// BoltTension to the resistance and interaction headers.
			ResourceManager rm = codeFac.GetResourceManager();

			// Reads the analysis check type through the editor cast to IConnectionDataRepository;
			// only Fire selects the first layout, and every other value falls to the normal
			// layout.
			if ((this.model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Fire)
			{
				repTabMan.RegCol(new ColNameHead(ColNames.ShapeCaption, TableType.MainTable), new ColValue(string.Empty, null, false, rclass), false);
				repTabMan.RegCol(new ColNameHead(ColNames.Item, TableType.MainTable), new ColValue(ColNames.Name, scc, false, rclass), false);
				repTabMan.RegCol(new ColNameHead(ColNames.GradeCaption, TableType.MainTable), new ColValue(ColNames.BoltAssemblyName, scc, false, rclass), false);
				// Fire-only column: the fire temperature, shown with the temp converter and
				// tempSign, with no counterpart in the normal layout.
				repTabMan.RegCol(new ColValHead("θ", null, tempSign, ColNames.FireTemperature, ExplanationTableItem.Temperature, TableType.MainTable), new ColValue(ColNames.FireTemperature, temp, true, rclass), false);
				repTabMan.RegCol(new ColNameHead(ColNames.Loads, TableType.MainTable), new ColValue(ColNames.LoadCase, scc, false, rclass), false);
				repTabMan.RegCol(new ColValHead("T", "b", fcSign, ColNames.FactTensForceIS, ExplanationTableItem.IS_Tb, TableType.MainTable), new ColValue(ColNames.BoltTensionForce, fc, true, rclass), false);
				// Shear-related columns pass isBoltShear as the last argument, whereas the name,
				// tension, resistance and status columns pass false.
				repTabMan.RegCol(new ColValHead("V", "sb", fcSign, ColNames.FactShearForceIS, ExplanationTableItem.IS_Vsb, TableType.MainTable), new ColValue(ColNames.BoltShearForce, fc, true, rclass), isBoltShear);
				// In the fire layout the tension and shear resistances stay in the main table,
				// while the normal layout moves them to DesignData.
				repTabMan.RegCol(new ColValHead("T", "db", fcSign, ColNames.BoltTensionResistanceIS, ExplanationTableItem.IS_Tdb, TableType.MainTable, null, rm, "BoltTension"), new ColValue(ColNames.BoltTensionResistance, fc, false, rclass), false);
				repTabMan.RegCol(new ColValHead("V", "dsb", fcSign, ColNames.BoltShearResistanceIS, ExplanationTableItem.IS_Vdsb, TableType.MainTable, null, rm, "BoltShear"), new ColValue(ColNames.BoltShearResistance, fc, false, rclass), false);
				repTabMan.RegCol(new ColValHead("V", "dpb", fcSign, ColNames.BoltBearingResistanceIS, ExplanationTableItem.IS_Vdpb, TableType.MainTable, null, rm, "BoltBear"), new ColValue(ColNames.BoltBearingResistance, fc, false, rclass), isBoltShear);
				repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, ColNames.UtilizationTens, ExplanationTableItem.Ut, TableType.MainTable), new ColValue(ColNames.UnityCheckTension, chc, true, rclass), false);
				// Shear utilization is read from UnityCheckShearMax in both layouts.
				repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, ColNames.UtilizationShear, ExplanationTableItem.Uts, TableType.MainTable), new ColValue(ColNames.UnityCheckShearMax, chc, true, rclass), isBoltShear);
				repTabMan.RegCol(new ColValHead("Ut", "ts", chcSign, ColNames.UtilizationTensShearIS, ExplanationTableItem.IS_Utts, TableType.MainTable, null, rm, "BoltInterTensShear"), new ColValue(ColNames.InteractionTensionShear, chc, false, rclass), isBoltShear);
				repTabMan.RegCol(new ColNameHead(ColNames.Status, TableType.MainTable), new ColValue(ColNames.CheckStatus, csc, false, rclass), false);
			}
			else  // normal check
			{
				// The normal layout puts no grade or temperature in the main table; the grade is
				// registered later, in DesignData.
				repTabMan.RegCol(new ColNameHead(ColNames.ShapeCaption, TableType.MainTable), new ColValue(string.Empty, null, false, rclass), false);
				repTabMan.RegCol(new ColNameHead(ColNames.Item, TableType.MainTable), new ColValue(ColNames.Name, scc, false, rclass), false);
				repTabMan.RegCol(new ColNameHead(ColNames.Loads, TableType.MainTable), new ColValue(ColNames.LoadCase, scc, false, rclass), false);
				repTabMan.RegCol(new ColValHead("T", "b", fcSign, ColNames.FactTensForceIS, ExplanationTableItem.IS_Tb, TableType.MainTable), new ColValue(ColNames.BoltTensionForce, fc, true, rclass), false);
				repTabMan.RegCol(new ColValHead("V", "sb", fcSign, ColNames.FactShearForceIS, ExplanationTableItem.IS_Vsb, TableType.MainTable), new ColValue(ColNames.BoltShearForce, fc, true, rclass), isBoltShear);
				repTabMan.RegCol(new ColValHead("V", "dpb", fcSign, ColNames.BoltBearingResistanceIS, ExplanationTableItem.IS_Vdpb, TableType.MainTable, null, rm, "BoltBear"), new ColValue(ColNames.BoltBearingResistance, fc, false, rclass), isBoltShear);
				repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, ColNames.UtilizationTens, ExplanationTableItem.Ut, TableType.MainTable), new ColValue(ColNames.UnityCheckTension, chc, true, rclass), false);
				repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, ColNames.UtilizationShear, ExplanationTableItem.Uts, TableType.MainTable), new ColValue(ColNames.UnityCheckShearMax, chc, true, rclass), isBoltShear);
				repTabMan.RegCol(new ColValHead("Ut", "ts", chcSign, ColNames.UtilizationTensShearIS, ExplanationTableItem.IS_Utts, TableType.MainTable, null, rm, "BoltInterTensShear"), new ColValue(ColNames.InteractionTensionShear, chc, false, rclass), isBoltShear);
				// Detailing is added only in this layout, via RegBaseCol and gated by isDetailing;
				// the fire layout registers no detailing column.
				repTabMan.RegBaseCol(new ColNameHead(ColNames.Detailing, TableType.MainTable), new ColValue(ColNames.Detailing, bYNc, false, rclass), isDetailing);
				repTabMan.RegCol(new ColNameHead(ColNames.Status, TableType.MainTable), new ColValue(ColNames.CheckStatus, csc, false, rclass), false);
				// From here on the columns target TableType.DesignData: grade, then the tension
				// and shear resistances, with the same resource keys as the fire layout.
				repTabMan.RegCol(new ColNameHead(ColNames.GradeCaption, TableType.DesignData), new ColValue(ColNames.BoltAssemblyName, scc, false, rclass), false);
				repTabMan.RegCol(new ColValHead("T", "db", fcSign, ColNames.BoltTensionResistanceIS, ExplanationTableItem.IS_Tdb, TableType.DesignData, null, rm, "BoltTension"), new ColValue(ColNames.BoltTensionResistance, fc, false, rclass), false);
				repTabMan.RegCol(new ColValHead("V", "dsb", fcSign, ColNames.BoltShearResistanceIS, ExplanationTableItem.IS_Vdsb, TableType.DesignData, null, rm, "BoltShear"), new ColValue(ColNames.BoltShearResistance, fc, false, rclass), false);
			}
		}
	}
}
