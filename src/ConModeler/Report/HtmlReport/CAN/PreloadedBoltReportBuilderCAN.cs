/*
 * Builds the CSA-style results table for preloaded bolts on top of ConnectorReportBuilder. Unlike
 * the concrete block and weld builders, it takes its output type from the caller; the Canadian
 * report facade passes PreloadedBolt. RegisterColumns lists the columns, and several of them pass
 * the builder's showBAName, isBoltShear or isDetailing flag instead of false.
 */
using System.Collections.Generic;
using System.Text;

using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.CAN
{
	public class PreloadedBoltReportBuilderCAN : ConnectorReportBuilder
	{
		public PreloadedBoltReportBuilderCAN(IEnumerable<BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType)
		  : base(boltResults, report, model, explanationTable, explanation, boltOutputType)
		{
		}

		public override void RegisterColumns()
		{
			// The first column has the ShapeCaption header but is bound to an empty property name.
			repTabMan.RegCol(new ColNameHead("ShapeCaption", TableType.MainTable),
			  new ColValue(string.Empty), false);
			repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable),
			  new ColValue("Name", scc), false);
			// The bolt assembly name column is the only one that passes showBAName.
			repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.MainTable),
			  new ColValue("BoltAssemblyName", scc), showBAName);
			repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable),
			  new ColValue("LoadCase", scc), false);
			repTabMan.RegCol(new ColValHead("T", "f", fcSign, "CISC_BoltTensionForce", ExplanationTableItem.Tf,TableType.MainTable),
			  new ColValue("BoltTensionForce", fc, true), false);
			// Shear force, tension resistance, slip resistance Vs, shear utilization and the
			// tension–shear interaction column all pass the same isBoltShear flag, so they are
			// controlled together.
			repTabMan.RegCol(new ColValHead("V", "f", fcSign, "BoltShearForcePre", ExplanationTableItem.V, TableType.MainTable),
			  new ColValue("BoltShearForces", fc, true), isBoltShear);
			repTabMan.RegCol(new ColValHead("T", "r", fcSign, "BoltTensionResistanceTr", ExplanationTableItem.Tr, TableType.MainTable),
			  new ColValue("BoltTensionResistance", fc), isBoltShear);
			repTabMan.RegCol(new ColValHead("V", "s", fcSign, "SlipResistanceVs", ExplanationTableItem.Vs, TableType.MainTable),
			  new ColValue("BoltShearResistance", fc), isBoltShear);
			repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, "UtilizationTens", ExplanationTableItem.Ut, TableType.MainTable),
			  new ColValue("UnityCheckTension", chc, true), false);
			repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, "UtilizationShear", ExplanationTableItem.Uts, TableType.MainTable),
			  new ColValue("UnityCheckShear", chc, true), isBoltShear);
			repTabMan.RegCol(new ColValHead("Ut", "ts", chcSign, "UtilizationTensShearUTTS", ExplanationTableItem.UttsCAN, TableType.MainTable),
			  new ColValue("InteractionTensionShear", chc), isBoltShear);
			// Detailing goes through RegBaseCol rather than RegCol, as in the weld builder, and
			// passes isDetailing.
			repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable),
			  new ColValue("Detailing", bYNc), isDetailing);
			repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable),
			  new ColValue("CheckStatus", csc), false);
		}
	}
}
