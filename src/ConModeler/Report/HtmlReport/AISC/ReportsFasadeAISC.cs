/*
 * Assembles the AISC connection report and its code setup table. GenerateReport builds a list of
 * table builders that all write into the same report StringBuilder. It adds the concrete block and
 * base plate shear builders only when the editor says they apply, gives each builder that
 * implements IAmericanSubcode the design subcode from the connection header, and then calls
 * AppendReportData on each builder in list order. AppendCodeSetupValues writes one row for each
 * AISC setup value, with a formatted value, a unit sign and a code reference looked up through
 * AiscSubcodeFormulasFactory.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using CI.Common.UnitConverters;
using GALVENO.Services.Steel.FireDesign;
using GALVENO.UI.Common.Converters;
using PrideZa.ConnectionBasicTypes.Data;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using Unity;
using ConModeler.Report.HtmlReport.AISC.ReportBuilders;
using ConModeler.Report.HtmlReport.AISC.Formulas.Anchors;
using ConModeler.Report.HtmlReport.AISC.Formulas.Bolt;
using ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt;
using ConModeler.Report.HtmlReport.AISC.Formulas.Weld;
using ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock;
using ConModeler.Report.HtmlReport.AISC.Formulas;
using SyneLin.WsLibCssService;

namespace ConModeler.Report.HtmlReport.AISC
{
	/// <summary>
	/// Generates Connection report for AISC code
	/// </summary>
	public class ReportsFasadeAISC : IReportGenerator
	{
		public void GenerateReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
		{
			// The builders receive the same report StringBuilder, so the order of this list is the
			// order in which their tables are appended. Each one also takes the same explanation
			// table and the Explanation flag from the model setup.
			IList<IReportBuilder> builders = new List<IReportBuilder>
			{
				new TimberBoltReportBuilder(model.BoltResultsTimber, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.TimberBoltTable),
				new BoltReportBuilderAISC(model.BoltResults, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.BoltTable),
				new PreloadedBoltReportBuilderAISC(model.BoltResultsPre, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.PreBoltTable),
				new AnchorReportBuilderAISC(model.BoltResultsAnchor, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.AnchorBoltTable),
				new AnchorInCompressionReportBuilderAISC(model.BoltsAnchorCompression, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.BoltAnchorInComprTable),
				new WeldWReportBuilderAISC(model.WeldResults, report, model, explanationTable, model.Setup.Explanation)
			};

			// The concrete block table is left out when the connection uses stand-off anchors.
			if (!model.Editor.AreStandoffAnchors())
				builders.Add(new ConcreteBlockReportBuilderAISC(model.ConcreteBlockResults, report, model, explanationTable, model.Setup.Explanation));

			// The base plate shear table is added only when the editor's
			// IsBasePlateForceTransferedByShearOrShearIron check is true.
			if (model.Editor.IsBasePlateForceTransferedByShearOrShearIron())
				builders.Add(new BasePlateShearReportBuilderAISC(model.BasePlateShear, report, model, explanationTable, model.Setup.Explanation));

			foreach (var builder in builders)
			{
				// The subcode must be set before AppendReportData, because the weld and preloaded
				// bolt builders branch on it while registering columns. It comes from the header
				// DesignSubcode, whereas the formula generators read
				// CheckDispatcherExternal.AiscSubcode.
				if (builder is AISC.ReportBuilders.IAmericanSubcode americanSubcode)
				{
					americanSubcode.subcode = (model.Editor as IConnectionDataRepository).DataWs.HeaderData.DesignSubcode;
				}
				builder.AppendReportData();
			}
		}

		/// <summary>
		/// Appends code setup values
		/// </summary>
		/// <param name="sb">string builder</param>
		/// <param name="setup">code setup</param>
		public void AppendCodeSetupValues(StringBuilder sb, ConnReportModel model, CodeSetupItem setup)
		{
			// Labels come from the application resources in model.RequiredCulture. sPc is the
			// sign-only text for a coefficient, made by converting 1.0 with the "signOnly"
			// parameter, and it serves as the unit column of every coefficient row.
			ResourceManager rm = Properties.Resources.ResourceManager;
			BooleanToYesNoStringConverter boolConvert = new BooleanToYesNoStringConverter();
			CoeffConverter pcConvert = new CoeffConverter();
			string sPc = pcConvert.Convert(1.0, typeof(string), "signOnly", model.RequiredCulture).ToString();

			// Only an AISC setup item produces rows; for any other setup type sb is left
			// unchanged.
			if (setup is CodeSetupItemAISC american)
			{
				// A fire analysis adds three material degradation rows ahead of all the others.
				// Each reference resource key is a prefix joined with the enum value's text, for
				// example "SteelPlatesReference" followed by the MaterialDegradationSteelPlates
				// value.
				if (model.Editor.ActualContext.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Fire)
				{
					var fireDesignSettings = model.Editor.Container.Resolve<IFireDesignService>().FireDesignSettings;
					ConnReportHelper.AppendTableLine(sb, string.Format("{0} - {1}", rm.GetString("MaterialDegradation", model.RequiredCulture), rm.GetString("SteelPlates", model.RequiredCulture)), string.Empty, string.Empty, rm.GetString("SteelPlatesReference" + fireDesignSettings.MaterialDegradationSteelPlates.ToString(), model.RequiredCulture));
					ConnReportHelper.AppendTableLine(sb, string.Format("{0} - {1}", rm.GetString("MaterialDegradation", model.RequiredCulture), rm.GetString("Welds", model.RequiredCulture)), string.Empty, string.Empty, rm.GetString("WeldsReference" + fireDesignSettings.MaterialDegradationWelds.ToString(), model.RequiredCulture));
					ConnReportHelper.AppendTableLine(sb, string.Format("{0} - {1}", rm.GetString("MaterialDegradation", model.RequiredCulture), rm.GetString("Bolts", model.RequiredCulture)), string.Empty, string.Empty, rm.GetString("BoltsReference" + fireDesignSettings.MaterialDegradationBolts.ToString(), model.RequiredCulture));
				}

				// Each AppendTableLine call takes a label, a value, a unit sign and a code
				// reference. The setup values are read from the model's code setup library data,
				// and the references resolve through GetCodeRefString, so they follow
				// CheckDispatcherExternal.AiscSubcode.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("FrictionCoeff", model.RequiredCulture), pcConvert.Convert(american.FrictionCoeff(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sPc, AiscSubcodeFormulasFactory.GetCodeRefString("BasePlateShearLRFD"));
				ConnReportHelper.AppendTableLine(sb, rm.GetString("FrictionCoefficientPbolt", model.RequiredCulture), pcConvert.Convert(american.FrictionCoefficientPbolt(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sPc, AiscSubcodeFormulasFactory.GetCodeRefString("PreBoltShearLRFD"));
				ConnReportHelper.AppendTableLine(sb, rm.GetString("PlasticStrain", model.RequiredCulture), pcConvert.Convert(american.PlasticStrain(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sPc, "");
				ConnReportHelper.AppendTableLine(sb, rm.GetString("CheckDetailing", model.RequiredCulture), boolConvert.Convert(american.CheckDetailing(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), "", "");
				ConnReportHelper.AppendTableLine(sb, rm.GetString("DistanceDiameterBetween", model.RequiredCulture), pcConvert.Convert(american.DistanceDiameterBetween(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sPc, AiscSubcodeFormulasFactory.GetCodeRefString("DistDiamBetween"));
				ConnReportHelper.AppendTableLine(sb, rm.GetString("DistanceDiameterEdge", model.RequiredCulture), pcConvert.Convert(american.DistanceDiameterEdge(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sPc, AiscSubcodeFormulasFactory.GetCodeRefString("DistDiamEdge"));
				// The cone breakout value is passed as ApplyConeBreakoutCheck returns it, without
				// either converter, and its row has no unit or reference.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("ConcreteBreakoutResistance", model.RequiredCulture), american.ApplyConeBreakoutCheck(model.Data.MainData.CodeSetup.LibData), "", "");
				ConnReportHelper.AppendTableLine(sb, rm.GetString("BaseMetalCapacityCodeSet", model.RequiredCulture), boolConvert.Convert(american.BaseMetalCapacity(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), "", AiscSubcodeFormulasFactory.GetCodeRefString("WeldBaseMetalLRFD"));
				ConnReportHelper.AppendTableLine(sb, rm.GetString("BoltHoleDeformation", model.RequiredCulture), boolConvert.Convert(american.DeformationBoltHole(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), "", AiscSubcodeFormulasFactory.GetCodeRefString("DeformationBoltHole"));
				ConnReportHelper.AppendTableLine(sb, rm.GetString("CrackedConcrete", model.RequiredCulture), boolConvert.Convert(american.CrackedConcrete(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, AiscSubcodeFormulasFactory.GetCodeRefString("CrackedConcrete"));
				// The two limit deformation rows read from setup through the CodeSetupItem members
				// rather than through the AISC cast. The limit row carries fixed CIDECT reference
				// text instead of a resource lookup.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("LimitDeformationCheck", model.RequiredCulture), boolConvert.Convert(setup.LimitDeformationCheck(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
				ConnReportHelper.AppendTableLine(sb, rm.GetString("LimitDeformation", model.RequiredCulture), pcConvert.Convert(setup.LimitDeformation(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), sPc, "CIDECT DG 1, 3 - 1.1");
				// The AnalysisGNLTT reference is fetched without model.RequiredCulture, so
				// ResourceManager uses the current UI culture for it.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("AnalysisGNL", model.RequiredCulture), boolConvert.Convert(american.AnalysisGNL(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, rm.GetString("AnalysisGNLTT"));
			}
		}
	}
}
