/*
 * Registers the columns of the IS preloaded bolt report on repTabMan in one fixed layout, with no
 * fire branch. The main table holds item, load case, forces T_f and V_sf, the tension, shear and
 * interaction utilizations, detailing and status. The design-data table holds grade, tension
 * resistance T_df, coefficient μ, preload F_0 and shear resistance V_dsf. Headers of the
 * resistance and interaction columns carry the IS resource manager, with keys prefixed PreBolt.
 */
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes;
using CI.Common.UnitConverters;
using System.Resources;
using PrideZa.ConnectionPlugIn;

namespace ConModeler.Report.HtmlReport.IS.ReportBuilders
{
	public class PreloadedBoltReportBuilderIS : ConnectorReportBuilder
	{
		public PreloadedBoltReportBuilderIS(IEnumerable<BaseCheckResData> boltResults, StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType) :
			base(boltResults, report, model, explanationTable, explanation, boltOutputType)
		{
		}

		public override void RegisterColumns()
		{
			// resource manager
			CodeObjFactory codeFac = new CodeObjFactory(CodeType.IS);
			// This is the same IS resource manager the bolt builder uses, but the keys passed with
			// it differ, for example PreBoltTension instead of BoltTension.
			ResourceManager rm = codeFac.GetResourceManager();

			repTabMan.RegCol(new ColNameHead(ColNames.ShapeCaption, TableType.MainTable), new ColValue(string.Empty, null, false, rclass), false);
			repTabMan.RegCol(new ColNameHead(ColNames.Item, TableType.MainTable), new ColValue(ColNames.Name, scc, false, rclass), false);
			repTabMan.RegCol(new ColNameHead(ColNames.Loads, TableType.MainTable), new ColValue(ColNames.LoadCase, scc, false, rclass), false);
			// Headers use subscripts f and sf in place of b and sb. Values still come from
			// BoltTensionForce and BoltShearForce, as in the bolt builder.
			repTabMan.RegCol(new ColValHead("T", "f", fcSign, ColNames.FactTensForceIS, ExplanationTableItem.IS_Tf, TableType.MainTable), new ColValue(ColNames.BoltTensionForce, fc, true, rclass), false);
			repTabMan.RegCol(new ColValHead("V", "sf", fcSign, ColNames.FactShearForceIS, ExplanationTableItem.IS_Vsf, TableType.MainTable), new ColValue(ColNames.BoltShearForce, fc, true, rclass), isBoltShear);
			repTabMan.RegCol(new ColValHead("Ut", "t", chcSign, ColNames.UtilizationTens, ExplanationTableItem.Ut, TableType.MainTable), new ColValue(ColNames.UnityCheckTension, chc, true, rclass), false);
			// Reads UnityCheckShear, not the UnityCheckShearMax that the bolt builder uses.
			repTabMan.RegCol(new ColValHead("Ut", "s", chcSign, ColNames.UtilizationShear, ExplanationTableItem.Uts, TableType.MainTable), new ColValue(ColNames.UnityCheckShear, chc, true, rclass), isBoltShear);
			repTabMan.RegCol(new ColValHead("Ut", "ts", chcSign, ColNames.UtilizationTensShearIS, ExplanationTableItem.IS_Utts, TableType.MainTable, null, rm, "PreBoltInterTensShear"), new ColValue(ColNames.InteractionTensionShear, chc, false, rclass), isBoltShear);
			// Gated by isDetailing through RegBaseCol, as in the bolt builder's normal layout.
			repTabMan.RegBaseCol(new ColNameHead(ColNames.Detailing, TableType.MainTable), new ColValue(ColNames.Detailing, bYNc, false, rclass), isDetailing);
			repTabMan.RegCol(new ColNameHead(ColNames.Status, TableType.MainTable), new ColValue(ColNames.CheckStatus, csc, false, rclass), false);
			repTabMan.RegCol(new ColNameHead(ColNames.GradeCaption, TableType.DesignData), new ColValue(ColNames.BoltAssemblyName, scc, false, rclass), false);
			repTabMan.RegCol(new ColValHead("T", "df", fcSign, ColNames.BoltTensionResistanceIS, ExplanationTableItem.IS_Tdf, TableType.DesignData, null, rm, "PreBoltTension"), new ColValue(ColNames.BoltTensionResistance, fc, false, rclass), false);
			// The only column here with a null sign, and the only one whose value uses the cc
			// converter rather than fc or chc.
			repTabMan.RegCol(new ColValHead("μ", null, null, ColNames.FrictionCoefficientPboltIS, ExplanationTableItem.IS_SlipCoeff, TableType.DesignData), new ColValue(ColNames.SlipResistanceCoeff, cc, false, rclass), false);
			repTabMan.RegCol(new ColValHead("F", "0", fcSign, ColNames.PreloadedForceIS, ExplanationTableItem.IS_F0, TableType.DesignData), new ColValue(ColNames.BoltPreloadedForce, fc, false, rclass), false);
			repTabMan.RegCol(new ColValHead("V", "dsf", fcSign, ColNames.BoltShearResistanceIS, ExplanationTableItem.IS_Vdsf, TableType.DesignData, null, rm, "PreBoltShear"), new ColValue(ColNames.BoltShearResistance, fc, false, rclass), false);
		}
	}
}
