/*
 * Registers the table columns for preloaded bolt results in the AISC report. The subcode property
 * comes from IAmericanSubcode and is set by ReportsFasadeAISC from the connection header before
 * AppendReportData runs, and RegisterColumns branches on it. AISC_10 gives LRFD headers with φRn
 * and the _Lrfd explanation items. AISC_16 gives ASD headers with Rn/Ω and the _Asd items. Both
 * branches read the same value properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using SyneLin.WsLibCssService;

namespace ConModeler.Report.HtmlReport.AISC
{
	/// <summary>
	/// Special report builder for prestressed bolts AISC
	/// </summary>
	public class PreloadedBoltReportBuilderAISC : ConnectorReportBuilder, AISC.ReportBuilders.IAmericanSubcode
	{
		/// <summary>
		/// This is read only inside RegisterColumns. Any value other than AISC_10 or AISC_16, such
		/// as BRITISH or EUROPEAN, leaves the table with no registered columns.
		/// </summary>
		public AmericanSubcode subcode { get; set; }

		/// <summary>
		/// The output type is a parameter rather than fixed, so the caller chooses which table this
		/// builder fills; ReportsFasadeAISC passes PreBoltTable.
		/// </summary>
		public PreloadedBoltReportBuilderAISC(IEnumerable<BaseCheckResData> boltResults,
			StringBuilder report,
			ConnItemReportModel model,
			IList<ExplanationTableItem> explanationTable, bool explanation, ConnOutputType boltOutputType) :
			base(boltResults, report, model, explanationTable, explanation, boltOutputType)
		{
		}

		public override void RegisterColumns()
		{
			if (this.subcode == AmericanSubcode.AISC_10)
			{
				// ShapeCaption is given an empty property name and no converter, so only its
				// header is defined.
				this.repTabMan.RegCol(new ColNameHead("ShapeCaption"), new ColValue(string.Empty, null));
				this.repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", this.scc));
				// The third RegCol argument is the condition passed with the column. The shear
				// force, slip resistance and shear utilization columns all depend on isBoltShear.
				this.repTabMan.RegCol(new ColNameHead("GradeCaption"), new ColValue("BoltAssemblyName", this.scc), this.showBAName);
				this.repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", this.scc));
				this.repTabMan.RegCol(new ColValHead("F", "t", this.fcSign, "BoltTensionForce", ExplanationTableItem.Ft), new ColValue("BoltTensionForce", this.fc, true));
				this.repTabMan.RegCol(new ColValHead("V", null, this.fcSign, "BoltShearForcePre", ExplanationTableItem.V), new ColValue("BoltShearForces", this.fc, true), this.isBoltShear);
				// The subscript joins "n," with the lowercased localized Slip text. The header is
				// written as an HTML character reference because it ends up as markup in the HTML
				// report.
				this.repTabMan.RegCol(new ColValHead("&#981;R", "n," + Properties.Resources.Slip.ToLower(), this.fcSign, "BoltSlipResistanceAISC", ExplanationTableItem.FsRd_Lrfd), new ColValue("BoltShearResistance", this.fc), this.isBoltShear);
				this.repTabMan.RegCol(new ColValHead("Ut", "t", this.chcSign, "UtilizationTens", ExplanationTableItem.Ut), new ColValue("UnityCheckTension", this.chc, true));
				this.repTabMan.RegCol(new ColValHead("Ut", "s", this.chcSign, "UtilizationShear", ExplanationTableItem.Uts), new ColValue("UnityCheckShear", this.chc, true), this.isBoltShear);
				// Detailing is registered through RegBaseCol instead of RegCol and uses bYNc as
				// its converter.
				this.repTabMan.RegBaseCol(new ColNameHead("Detailing"), new ColValue("Detailing", this.bYNc), this.isDetailing);
				this.repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", this.csc));

				// Columns given TableType.DesignData go to the design data table rather than the
				// main result table. This grade column is registered with false as its condition.
				this.repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.DesignData), new ColValue("BoltAssemblyName", this.scc), false);
				this.repTabMan.RegCol(new ColValHead("&#981;R", "n," + Properties.Resources.Tension.ToLower(), null, "BoltTensionResistanceAISC", ExplanationTableItem.FtRd_Lrfd, TableType.DesignData), new ColValue("BoltTensionResistance", this.fc));
				// μ has no sign argument and uses the cc converter. It is registered the same way
				// in both branches.
				this.repTabMan.RegCol(new ColValHead("μ", null, null, "FrictionCoefficientPbolt", ExplanationTableItem.mu, TableType.DesignData), new ColValue("SlipResistanceCoeff", this.cc));
			}
			else if (this.subcode == AmericanSubcode.AISC_16)
			{
				this.repTabMan.RegCol(new ColNameHead("ShapeCaption"), new ColValue(string.Empty, null));
				this.repTabMan.RegCol(new ColNameHead("Item"), new ColValue("Name", this.scc));
				this.repTabMan.RegCol(new ColNameHead("GradeCaption"), new ColValue("BoltAssemblyName", this.scc), this.showBAName);
				this.repTabMan.RegCol(new ColNameHead("Loads"), new ColValue("LoadCase", this.scc));
				this.repTabMan.RegCol(new ColValHead("F", "t", this.fcSign, "BoltTensionForce", ExplanationTableItem.Ft), new ColValue("BoltTensionForce", this.fc, true));
				this.repTabMan.RegCol(new ColValHead("V", null, this.fcSign, "BoltShearForcePre", ExplanationTableItem.V), new ColValue("BoltShearForces", this.fc, true), this.isBoltShear);
				// The ASD slip header uses Properties.Resources.Slip as it stands, whereas the AISC_10 branch
				// lowercases it into the subscript.
				this.repTabMan.RegCol(new ColValHead("Rn/Ω", Properties.Resources.Slip, this.fcSign, "BoltSlipResistanceAISC", ExplanationTableItem.FsRd_Asd), new ColValue("BoltShearResistance", this.fc), this.isBoltShear);
				this.repTabMan.RegCol(new ColValHead("Ut", "t", this.chcSign, "UtilizationTens", ExplanationTableItem.Ut), new ColValue("UnityCheckTension", this.chc, true));
				this.repTabMan.RegCol(new ColValHead("Ut", "s", this.chcSign, "UtilizationShear", ExplanationTableItem.Uts), new ColValue("UnityCheckShear", this.chc, true), this.isBoltShear);
				this.repTabMan.RegBaseCol(new ColNameHead("Detailing"), new ColValue("Detailing", this.bYNc), this.isDetailing);
				this.repTabMan.RegCol(new ColNameHead("Status"), new ColValue("CheckStatus", this.csc));

				this.repTabMan.RegCol(new ColNameHead("GradeCaption", TableType.DesignData), new ColValue("BoltAssemblyName", this.scc), false);
				// In this branch the tension subscript is the Tension resource as it stands, and
				// the header uses Rn/Ω with FtRd_Asd.
				this.repTabMan.RegCol(new ColValHead("Rn/Ω", Properties.Resources.Tension, null, "BoltTensionResistanceAISC", ExplanationTableItem.FtRd_Asd, TableType.DesignData), new ColValue("BoltTensionResistance", this.fc));

				this.repTabMan.RegCol(new ColValHead("μ", null, null, "FrictionCoefficientPbolt", ExplanationTableItem.mu, TableType.DesignData), new ColValue("SlipResistanceCoeff", this.cc));
			}
		}

	}
}
