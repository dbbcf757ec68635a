/*
 * Produces the IS sections of a connection report and the IS rows of the code setup table.
 * GenerateReport builds one builder per result group, all sharing the caller's report
 * StringBuilder and explanation table, then runs each one's append step in the order they were
 * added. AppendCodeSetupValues writes rows into a separate StringBuilder. Each row holds a label,
 * a value converted for the model's culture, a unit sign and a code reference. It appends nothing
 * unless the setup is a CodeSetupItemIND.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.IS.ReportBuilders;
using ConModeler.Report.HtmlReport.Common;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using CI.ApplicationSettings.FireDesign;
using Unity;
using Unity.Lifetime;
using GALVENO.Services.Steel.FireDesign;
using GALVENO.UI.Common.Converters;
using CI.Common.UnitConverters;
using PrideZa.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;

namespace ConModeler.Report.HtmlReport.IS
{
	public class ReportsFasadeIS : IReportGenerator
	{
		public ReportsFasadeIS()
		{
		}

		public void GenerateReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
		{
			// List order fixes the order in which the builders append: timber, bolt, preloaded
			// bolt, anchor, anchor in compression, weld, then concrete block.
			IList<IReportBuilder> reportBuilders = new List<IReportBuilder>();
			// Timber results go through TimberBoltReportBuilder, which has no IS-suffixed
			// counterpart in this list.
			reportBuilders.Add(new TimberBoltReportBuilder(model.BoltResultsTimber, report, model, explanationTable, model.Setup.Explanation, PrideZa.ConnectionBasicTypes.Data.ConnOutputType.Timber));
			reportBuilders.Add(new BoltReportBuilderIS(model.BoltResults, report, model, explanationTable, model.Setup.Explanation, PrideZa.ConnectionBasicTypes.Data.ConnOutputType.Bolt));
			reportBuilders.Add(new PreloadedBoltReportBuilderIS(model.BoltResultsPre, report, model, explanationTable, model.Setup.Explanation, PrideZa.ConnectionBasicTypes.Data.ConnOutputType.PreloadedBolt));
			reportBuilders.Add(new AnchorReportBuilderIS(model.BoltResultsAnchor, report, model, explanationTable, model.Setup.Explanation, PrideZa.ConnectionBasicTypes.Data.ConnOutputType.Anchor));
			reportBuilders.Add(new AnchorInCompressionReportBuilderIS(model.BoltsAnchorCompression, report, model, explanationTable, model.Setup.Explanation, PrideZa.ConnectionBasicTypes.Data.ConnOutputType.AnchorInCompression));
			reportBuilders.Add(new WeldReportBuilderIS(model.WeldResults, report, model, explanationTable, model.Setup.Explanation));
			// The concrete block section is left out entirely when the editor reports standoff
			// anchors.
			if (!model.Editor.AreStandoffAnchors())
			{
				reportBuilders.Add(new ConcreteBlockReportBuilderIS(model.ConcreteBlockResults, report, model, explanationTable, model.Setup.Explanation));
			}

			// setup all reports
			foreach (var rb in reportBuilders)
			{
				// Runs each builder once, in list order, against the report instance they all
				// received.
				rb.AppendReportData();
			}
		}

		public void AppendCodeSetupValues(StringBuilder sb, ConnReportModel model, CodeSetupItem setup)
		{
			var sr = Properties.Resources.ResourceManager;
			var converter = new BooleanToYesNoStringConverter();
			var scc = new CoeffConverter();
			// sym is the result of converting 1.0 with the signOnly parameter. It fills the third
			// column of the numeric rows below, while the yes/no rows leave that column empty.
			string sym = scc.Convert(1.0, typeof(string), "signOnly", model.RequiredCulture).ToString();

			// For any other setup type the cast yields null, and no rows are appended.
			var ISsetup = setup as CodeSetupItemIND;
			if (ISsetup != null)
			{
				// degradation
				if (model.Editor.ActualContext.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Fire)
				{
					// The fire settings are resolved from the editor's Unity container, so an
					// IFireDesignService has to be registered there for fire checks.
					ISteelFireDesignSettings degradationSettings = model.Editor.Container.Resolve<IFireDesignService>().FireDesignSettings;

					// The reference text is looked up by a key built from a prefix plus the
					// setting's ToString text, for example SteelPlatesReference followed by the
					// MaterialDegradationSteelPlates value. The value and sign columns stay empty.
					ConnReportHelper.AppendTableLine(sb, String.Format("{0} - {1}", sr.GetString("MaterialDegradation", model.RequiredCulture), sr.GetString("SteelPlates", model.RequiredCulture)), String.Empty, String.Empty, sr.GetString("SteelPlatesReference" + degradationSettings.MaterialDegradationSteelPlates.ToString(), model.RequiredCulture));
					ConnReportHelper.AppendTableLine(sb, String.Format("{0} - {1}", sr.GetString("MaterialDegradation", model.RequiredCulture), sr.GetString("Welds", model.RequiredCulture)), String.Empty, String.Empty, sr.GetString("WeldsReference" + degradationSettings.MaterialDegradationWelds.ToString(), model.RequiredCulture));
					ConnReportHelper.AppendTableLine(sb, String.Format("{0} - {1}", sr.GetString("MaterialDegradation", model.RequiredCulture), sr.GetString("Bolts", model.RequiredCulture)), String.Empty, String.Empty, sr.GetString("BoltsReference" + degradationSettings.MaterialDegradationBolts.ToString(), model.RequiredCulture));
				}

				// Each setup value is read by passing the code setup's LibData to an accessor on
				// the IS setup, then converted to text with the model's culture.
				ConnReportHelper.AppendTableLine(sb, sr.GetString("FrictionCoeff", model.RequiredCulture), scc.Convert(ISsetup.FrictionCoeff(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
					sym, Resources.CodeReferences.IS.CrtBlockFrictionCoeff);
				ConnReportHelper.AppendTableLine(sb, sr.GetString("FrictionCoefficientPbolt", model.RequiredCulture), scc.Convert(ISsetup.FrictionCoefficientPbolt(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
					sym, Resources.CodeReferences.IS.PreBoltShear);
				// Plastic strain has no code reference, so its fourth column is an empty string.
				ConnReportHelper.AppendTableLine(sb, sr.GetString("PlasticStrain", model.RequiredCulture), scc.Convert(ISsetup.PlasticStrain(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
					sym, "");
				// Boolean settings use the yes/no converter and leave the sign and reference
				// columns empty.
				ConnReportHelper.AppendTableLine(sb, sr.GetString("CheckDetailing", model.RequiredCulture), converter.Convert(ISsetup.CheckDetailing(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
					"", "");

				ConnReportHelper.AppendTableLine(sb, sr.GetString("DistanceDiameterBetween", model.RequiredCulture), scc.Convert(ISsetup.DistanceDiameterBetween(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
					sym, Resources.CodeReferences.IS.DetailingDistBetweenBolts);
				ConnReportHelper.AppendTableLine(sb, sr.GetString("DistanceDiameterEdge", model.RequiredCulture), scc.Convert(ISsetup.DistanceDiameterEdge(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
					sym, Resources.CodeReferences.IS.DetailingBoltEdgeDIst);
				// The reference column here is the BoltMaxGripLengthTT resource string rather than
				// a CodeReferences entry.
				ConnReportHelper.AppendTableLine(sb, sr.GetString("BoltMaxGripLength", model.RequiredCulture), scc.Convert(ISsetup.BoltMaxGripLength(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
					sym, sr.GetString("BoltMaxGripLengthTT", model.RequiredCulture));

				// limit deformation
				ConnReportHelper.AppendTableLine(sb, sr.GetString("LimitDeformationCheck", model.RequiredCulture), converter.Convert(setup.LimitDeformationCheck(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), String.Empty, String.Empty);
				// Limit deformation values are read through the base setup rather than ISsetup,
				// and the reference is a fixed CIDECT design-guide text.
				ConnReportHelper.AppendTableLine(sb, sr.GetString("LimitDeformation", model.RequiredCulture), scc.Convert(setup.LimitDeformation(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
					sym, "CIDECT DG 1, 3 - 1.1");

				// AnalysisGNL is shown as yes/no, with the AnalysisGNLTT resource as its
				// reference.
				ConnReportHelper.AppendTableLine(sb, sr.GetString("AnalysisGNL", model.RequiredCulture), converter.Convert(ISsetup.AnalysisGNL(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), String.Empty, sr.GetString("AnalysisGNLTT"));

				// model type
				ConnReportHelper.AppendTableLine(sb, sr.GetString("CrtCompCheckIS", model.RequiredCulture), ISsetup.CrtCompCheckIS(model.Data.MainData.CodeSetup.LibData), String.Empty, "");

				//stiffness frame
				ConnReportHelper.AppendTableLine(sb, sr.GetString("StiffnessFrameBracedIS", model.RequiredCulture), converter.Convert(ISsetup.StiffnessFrameBraced(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
					"", Resources.CodeReferences.EN.BracedSystemStiffness);
			}
		}
	}
}
