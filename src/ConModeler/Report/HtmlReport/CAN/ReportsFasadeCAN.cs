/*
 * Implements IReportGenerator for the Canadian code. GenerateReport assembles the CSA result
 * tables and AppendCodeSetupValues writes the code-setup rows. GenerateReport creates one builder
 * per result group of the ConnItemReportModel, all writing into the same StringBuilder and
 * explanation table, then lets each one append its data in list order, which fixes the order of
 * sections in the report. AppendCodeSetupValues reads the Canadian setup values from the model's
 * library data and writes one table row per setting through ConnReportHelper.
 */
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using PrideZa.ConnectionBasicTypes.Data;
using Unity;

namespace ConModeler.Report.HtmlReport.CAN
{
	public class ReportsFasadeCAN : IReportGenerator
	{
		/// <summary>
		/// Creates a new instance of ReportsFasadeCAN.
		/// </summary>
		public ReportsFasadeCAN()
		{ }

		/// <summary>
		/// Generates the connection check report.
		/// </summary>
		/// <param name="report">The report.</param>
		/// <param name="model">The model.</param>
		/// <param name="explanationTable">The explanation table.</param>
		public void GenerateReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
		{
			// Builders are collected first and run afterwards. The list order is the order their
			// tables are appended: timber bolts, bolts, preloaded bolts, anchors, anchors in
			// compression, welds, then the two conditional builders.
			IList<IReportBuilder> allReportBuilders = new List<IReportBuilder>();
			allReportBuilders.Add(new TimberBoltReportBuilder(model.BoltResultsTimber, report, model, explanationTable,
			  model.Setup.Explanation, ConnOutputType.BoltTimber));

			allReportBuilders.Add(new BoltReportBuilderCAN(model.BoltResults, report, model, explanationTable,
			  model.Setup.Explanation, ConnOutputType.Bolt));
			allReportBuilders.Add(new PreloadedBoltReportBuilderCAN(model.BoltResultsPre, report, model, explanationTable,
			  model.Setup.Explanation, ConnOutputType.PreloadedBolt));
			allReportBuilders.Add(new AnchorReportBuilderCAN(model.BoltResultsAnchor, report, model, explanationTable,
			  model.Setup.Explanation, ConnOutputType.AnchorBolt));
			allReportBuilders.Add(new AnchorInCompressionReportBuilderCAN(model.BoltsAnchorCompression, report, model, explanationTable,
			  model.Setup.Explanation, ConnOutputType.AnchorBoltCompression));

			allReportBuilders.Add(new WeldReportBuilderCAN(model.WeldResults, report, model, explanationTable,
		  model.Setup.Explanation));

			// The concrete block table is added only when the editor reports no standoff anchors.
			if (!model.Editor.AreStandoffAnchors())
			{
				allReportBuilders.Add(new ConcreteBlockReportBuilderCAN(model.ConcreteBlockResults, report, model, explanationTable, model.Setup.Explanation));
			}

			// The base plate shear table is added only when the editor's
			// IsBasePlateForceTransferedByShearOrShearIron check returns true.
			if (model.Editor.IsBasePlateForceTransferedByShearOrShearIron())
			{
				allReportBuilders.Add(new BasePlateShearReportBuilderCAN(model.BasePlateShear, report, model, explanationTable,
				  model.Setup.Explanation));
			}

			foreach (var builder in allReportBuilders)
			{
				// Every builder appends to the same report StringBuilder, so this loop writes the
				// sections one after another.
				builder.AppendReportData();
			}
		}

		/// <summary>
		/// Append CAN Setup Report Values to report
		/// </summary>
		/// <param name="sb">The sb.</param>
		/// <param name="model">The model.</param>
		/// <param name="setup">The setup.</param>
		public void AppendCodeSetupValues(StringBuilder sb, ConnReportModel model, CodeSetupItem setup)
		{
			var rm = ConModeler.Properties.Resources.ResourceManager;
			var toYesNo = new GALVENO.UI.Common.Converters.BooleanToYesNoStringConverter();
			var converter = new CI.Common.UnitConverters.CoeffConverter();
			// Converts the coefficient 1 with the "signOnly" parameter to get the sign form. That
			// text becomes the unit cell of every numeric coefficient row below.
			string unitCoeff = converter.Convert(1d, typeof(string), "signOnly", model.RequiredCulture).ToString();

			// Only a CodeSetupItemCanada setup produces rows. Any other setup type, or null,
			// leaves sb unchanged.
			if (setup is CodeSetupItemCanada)
			{
				string tableConst = Resources.Explanations.Table;
				var canadaSetup = setup as CodeSetupItemCanada;

				// In a fire analysis, three extra rows come first, one each for plates, welds and
				// bolts. The fire-design service is resolved from the editor's Unity container.
				if (model.Editor.ActualContext.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Fire)
				{
					var steelFireDesignSettings = model.Editor.Container.Resolve<GALVENO.Services.Steel.FireDesign.IFireDesignService>().FireDesignSettings;

					// The reference key is built by appending the setting's enum name to a prefix,
					// for example "SteelPlatesReference" plus the MaterialDegradationSteelPlates
					// value name. Each enum value is therefore looked up as its own resource
					// string. The value and unit cells stay empty.
					ConnReportHelper.AppendTableLine(sb, $"{rm.GetString("MaterialDegradation", model.RequiredCulture)} - {rm.GetString("SteelPlates", model.RequiredCulture)}", string.Empty, string.Empty,
					  rm.GetString("SteelPlatesReference" + steelFireDesignSettings.MaterialDegradationSteelPlates.ToString(), model.RequiredCulture));

					ConnReportHelper.AppendTableLine(sb, $"{rm.GetString("MaterialDegradation", model.RequiredCulture)} - {rm.GetString("Welds", model.RequiredCulture)}", string.Empty, string.Empty,
					  rm.GetString("WeldsReference" + steelFireDesignSettings.MaterialDegradationWelds.ToString(), model.RequiredCulture));

					ConnReportHelper.AppendTableLine(sb, $"{rm.GetString("MaterialDegradation", model.RequiredCulture)} - {rm.GetString("Bolts", model.RequiredCulture)}", string.Empty, string.Empty,
					  rm.GetString("BoltsReference" + steelFireDesignSettings.MaterialDegradationBolts.ToString(), model.RequiredCulture));
				}

				// Each following row passes a caption, the value formatted for the required
				// culture, a unit sign and a CSA S16-14 clause. All values come from the code
				// setup's LibData.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("Structural_Fi", model.RequiredCulture),
				  converter.Convert(canadaSetup.Structural_Fi(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), unitCoeff,
				  "CSA S16-14: 13.1");
				ConnReportHelper.AppendTableLine(sb, rm.GetString("Bolt_Fib", model.RequiredCulture),
				  converter.Convert(canadaSetup.Bolt_Fib(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), unitCoeff,
				  "CSA S16-14: 13.12.1.2");
				ConnReportHelper.AppendTableLine(sb, rm.GetString("Weld_Fiw", model.RequiredCulture),
				  converter.Convert(canadaSetup.Weld_Fiw(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), unitCoeff,
				  "CSA S16-14: 13.13.1");
				ConnReportHelper.AppendTableLine(sb, rm.GetString("FrictionCoefficientPbolt", model.RequiredCulture),
				  converter.Convert(canadaSetup.FrictionCoefficientPbolt(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), unitCoeff,
				  $"CSA S16-14: {tableConst} 3");
				// Plastic strain has no code reference, so its last cell is empty.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("PlasticStrain", model.RequiredCulture),
				  converter.Convert(canadaSetup.PlasticStrain(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), unitCoeff, string.Empty);
				// Boolean settings go through the yes/no converter and pass an empty unit cell.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("CheckDetailing", model.RequiredCulture),
				  toYesNo.Convert(canadaSetup.CheckDetailing(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
				ConnReportHelper.AppendTableLine(sb, rm.GetString("DistanceDiameterBetween", model.RequiredCulture),
				  converter.Convert(canadaSetup.DistanceDiameterBetween(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), unitCoeff,
				  "CSA S16-14: 22.3.1");
				ConnReportHelper.AppendTableLine(sb, rm.GetString("DistanceDiameterEdge", model.RequiredCulture),
				  converter.Convert(canadaSetup.DistanceDiameterEdge(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), unitCoeff,
				  $"CSA S16-14: {tableConst} 6");

				ConnReportHelper.AppendTableLine(sb, rm.GetString("BaseMetalCapacityCodeSet", model.RequiredCulture),
				  toYesNo.Convert(canadaSetup.BaseMetalCapacity(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
				  string.Empty, Resources.CodeReferences.CISC.WeldBaseMetal);
				ConnReportHelper.AppendTableLine(sb, rm.GetString("CrackedConcrete", model.RequiredCulture),
				  toYesNo.Convert(canadaSetup.CrackedConcrete(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
				// The deformation-limit pair is read through the base CodeSetupItem rather than
				// the Canadian cast. The limit row cites the CIDECT design guide instead of CSA
				// S16-14.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("LimitDeformationCheck", model.RequiredCulture),
				  toYesNo.Convert(setup.LimitDeformationCheck(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
				ConnReportHelper.AppendTableLine(sb, rm.GetString("LimitDeformation", model.RequiredCulture),
				  converter.Convert(setup.LimitDeformation(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), unitCoeff, "CIDECT DG 1, 3 - 1.1");
				// The GNL row takes its reference cell from the AnalysisGNLTT resource string
				// rather than a clause number.
				ConnReportHelper.AppendTableLine(sb, rm.GetString("AnalysisGNL", model.RequiredCulture),
				  toYesNo.Convert(canadaSetup.AnalysisGNL(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
				  string.Empty, rm.GetString("AnalysisGNLTT", model.RequiredCulture));
			}
		}
	}
}
