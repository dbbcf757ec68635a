/*
 * Builds the AUS sections of an HTML connection report. GenerateReport puts one report builder per
 * result kind into a list. Every builder shares the same output StringBuilder, model and
 * explanation table, and each then appends its section in list order. AppendCodeSetupValues writes
 * the AUS code setup table as rows of label, value, unit sign and reference, and adds fire
 * material degradation rows only for fire resistance stress analysis. WeldReportBuilderAUS
 * registers the weld table columns, with a separate column set for fire analysis.
 */
using ConModeler.ConnectionPlugIn;
using UnityContainerExtensions = Unity.UnityContainerExtensions;
using ConModeler.Properties;
using GALVENO.UI.Common.Converters;
using CI.Common.UnitConverters;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using PrideZa.ConnectionBasicTypes.Data;
using System.Collections.Generic;
using System.Text;
using GALVENO.Services.Steel.FireDesign;
using System.Resources;

namespace ConModeler.Report.HtmlReport.AUS
{
    /// <summary>
    /// Html reporting service for code AUS
    /// </summary>
    public class ReportsFasadeAUS : IReportGenerator
    {
        /// <summary>
        /// Builds the builders, then runs them, so the output holds the sections in the order they
        /// are added to the list below.
        /// </summary>
        public void GenerateReport(StringBuilder report, ConnItemReportModel model,
            IList<ExplanationTableItem> explanationTable)
        {
            // The list order is the section order in the report: timber bolts, bolts, preloaded
            // bolts, anchors, anchors in compression, welds, then the optional concrete block and
            // base plate shear sections.
            IList<IReportBuilder> reportBuilders = new List<IReportBuilder>();
            // Each builder gets the result collection for its kind, plus the shared report and
            // explanation table. The explanation flag and output type are passed explicitly; the
            // weld builder sets its own type.
            reportBuilders.Add(new TimberBoltReportBuilder(model.BoltResultsTimber, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.TBoltResults));
            reportBuilders.Add(new BoltReportBuilderAUS(model.BoltResults, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.BoltResults));
            reportBuilders.Add(new PreloadedBoltReportBuilderAUS(model.BoltResultsPre, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.PreloadedBoltResults));
            reportBuilders.Add(new AnchorReportBuilderAUS(model.BoltResultsAnchor, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.AnchorResults));
            reportBuilders.Add(new AnchorInCompressionReportBuilderAUS(model.BoltsAnchorCompression, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.BoltsAnchorCompression));
            reportBuilders.Add(new WeldReportBuilderAUS(model.WeldResults, report, model, explanationTable, model.Setup.Explanation));
            // The concrete block section is left out when the editor reports standoff anchors.
            if (!model.Editor.AreStandoffAnchors())
            {
                reportBuilders.Add(new ConcreteBlockReportBuilderAUS(model.ConcreteBlockResults, report, model, explanationTable, model.Setup.Explanation));
            }

            // The base plate shear section is added only when the base plate force goes through
            // shear or a shear iron.
            if (model.Editor.IsBasePlateForceTransferedByShearOrShearIron())
            {
                reportBuilders.Add(new BasePlateShearReportBuilderAUS(model.BasePlateShear, report, model, explanationTable, model.Setup.Explanation));
            }

            // All sections are written only here, after the list is complete. Each builder appends
            // straight into the shared StringBuilder.
            foreach (var reportBuilder in reportBuilders)
            {
                reportBuilder.AppendReportData();
            }
        }

    /// <summary>
    /// Appends rows only when the setup is a CodeSetupItemAUS; any other setup type leaves the
    /// output unchanged.
    /// </summary>
    public void AppendCodeSetupValues(StringBuilder sb, ConnReportModel model, CodeSetupItem setup)
    {
      var rm = ConModeler.Properties.Resources.ResourceManager;
      var converter = new BooleanToYesNoStringConverter();
      var coeffConverter = new CoeffConverter();
      // Converts the value 1.0 with the "signOnly" parameter. The resulting string is reused as
      // the third cell of each coefficient row.
      var signOnly = coeffConverter.Convert(1.0, typeof(string), "signOnly", model.RequiredCulture).ToString();

      if (setup is CodeSetupItemAUS)
      {
        // After the type test above, this cast always yields a non-null CodeSetupItemAUS.
        var setupAUS = setup as CodeSetupItemAUS;

        // The three material degradation rows are written only for fire resistance stress
        // analysis, before all other setup rows.
        if (model.Editor.ActualContext.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.FireResistanceStress)
        {
          // Resolves the fire design service from the editor's Unity container and reads its
          // settings for the degradation references.
          var fireDesignSettings = UnityContainerExtensions.Resolve<IFireDesignService>(model.Editor.Container).FireDesignSettings;
          // The resource key is built by appending a setting value to a fixed prefix, for example
          // "SteelPlatesReference" followed by MaterialDegradationSteelPlates. The value and unit
          // cells stay empty, and the looked-up text goes in the reference cell.
          ConnReportHelper.AppendTableLine(sb, new object[] { $"{rm.GetString("MaterialDegradation", model.RequiredCulture)} - {rm.GetString("SteelPlates", model.RequiredCulture)}", "", "", rm.GetString($"SteelPlatesReference{fireDesignSettings.MaterialDegradationSteelPlates}", model.RequiredCulture) });
          ConnReportHelper.AppendTableLine(sb, new object[] { $"{rm.GetString("MaterialDegradation", model.RequiredCulture)} - {rm.GetString("Welds", model.RequiredCulture)}", "", "", rm.GetString($"WeldsReference{fireDesignSettings.MaterialDegradationWelds}", model.RequiredCulture) });
          ConnReportHelper.AppendTableLine(sb, new object[] { $"{rm.GetString("MaterialDegradation", model.RequiredCulture)} - {rm.GetString("Bolts", model.RequiredCulture)}", "", "", rm.GetString($"BoltsReference{fireDesignSettings.MaterialDegradationBolts}", model.RequiredCulture) });
        }

        // Each setup value is read by passing the main code setup's LibData to the setup method.
        // The value is formatted with the culture-aware coefficient converter, and the reference
        // cell is empty here.
        ConnReportHelper.AppendTableLine(sb, new object[] { rm.GetString("FrictionCoeffAUS", model.RequiredCulture), coeffConverter.Convert(setupAUS.FrictionCoeff(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), signOnly, "" });

        // The fourth cell is filled from the AUS code reference resources instead of being left
        // empty.
        ConnReportHelper.AppendTableLine(sb, new object[] { rm.GetString("FrictionCoefficientPboltAUS", model.RequiredCulture), coeffConverter.Convert(setupAUS.FrictionCoefficientPbolt(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), signOnly, ConModeler.Report.HtmlReport.Resources.CodeReferences.AUS.PreBoltFrictionCoeff });
        ConnReportHelper.AppendTableLine(sb, new object[] { rm.GetString("PlasticStrain", model.RequiredCulture), coeffConverter.Convert(setupAUS.PlasticStrain(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), signOnly, "" });
        // Boolean settings go through the yes/no converter and have no unit sign.
        ConnReportHelper.AppendTableLine(sb, new object[] { rm.GetString("CheckDetailing", model.RequiredCulture), converter.Convert(setupAUS.CheckDetailing(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), "", "" });
        ConnReportHelper.AppendTableLine(sb, new object[] { rm.GetString("DistanceDiameterBetweenAUS", model.RequiredCulture), coeffConverter.Convert(setupAUS.DistanceDiameterBetween(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), signOnly, ConModeler.Report.HtmlReport.Resources.CodeReferences.AUS.BoltAnchorDetailing });
        ConnReportHelper.AppendTableLine(sb, new object[] { rm.GetString("DistanceDiameterEdgeAUS", model.RequiredCulture), coeffConverter.Convert(setupAUS.DistanceDiameterEdge(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), signOnly, ConModeler.Report.HtmlReport.Resources.CodeReferences.AUS.DistanceDiameterEdge });

        // This value goes into the row as returned, without any converter, and its formatting is
        // left to AppendTableLine.
        ConnReportHelper.AppendTableLine(sb, new object[] { rm.GetString("ConcreteBreakoutResistance", model.RequiredCulture), setupAUS.ApplyConeBreakoutCheck(model.Data.MainData.CodeSetup.LibData), "", "" });
        ConnReportHelper.AppendTableLine(sb, new object[] { rm.GetString("CrackedConcrete", model.RequiredCulture), converter.Convert(setupAUS.CrackedConcrete(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty });
        // The deformation limit settings are read through the base setup reference rather than
        // setupAUS.
        ConnReportHelper.AppendTableLine(sb, new object[] { rm.GetString("LimitDeformationCheck", model.RequiredCulture), converter.Convert(setup.LimitDeformationCheck(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty });
        // The reference cell is a fixed literal, not a resource lookup.
        ConnReportHelper.AppendTableLine(sb, new object[] { rm.GetString("LimitDeformation", model.RequiredCulture), coeffConverter.Convert(setup.LimitDeformation(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), signOnly, "CIDECT DG 1, 3 - 1.1" });
        // The fourth cell holds a culture-specific resource string in place of a code reference.
        ConnReportHelper.AppendTableLine(sb, new object[] { rm.GetString("AnalysisGNL", model.RequiredCulture), converter.Convert(setupAUS.AnalysisGNL(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, rm.GetString("AnalysisGNLTT", model.RequiredCulture) });
      }
    }
  }

    /// <summary>
    /// Contains all WeldType operations to append data of Weld Report for code AUS
    /// </summary>
    public class WeldReportBuilderAUS : SpecialReportBuilder
    {
        /// <summary>
        /// Passes all arguments through to the base class and fixes the output type to WeldResults.
        /// </summary>
        public WeldReportBuilderAUS(IEnumerable<BaseCheckResData> results, StringBuilder report, ConnItemReportModel model,
            IList<ExplanationTableItem> explanationTable, bool explanation)
            : base(results, report, model, explanationTable, explanation, ConnOutputType.WeldResults)
        {
        }

        /// <summary>
        /// Register columns in table manager
        /// </summary>
        public override void RegisterColumns()
        {
            // The editor is cast to IConnectionDataRepository to read the analysis check type.
            // Fire resistance stress analysis gets its own column set, registered here.
            if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.FireResistanceStress)
            {
                // Each column pairs a header with a ColValue. The ColValue names a property of the
                // result rows, and also takes a converter field, a flag and the HTML attribute for
                // the cell.
                this.repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", this.scc, false, "class=\"right\" "), false);
                this.repTabMan.RegCol(new ColNameHead("Edge", TableType.MainTable), new ColValue("JoinedItemName", this.scc, false, "class=\"right\" "), false);

                // In the fire table the load case column comes after the geometry and temperature
                // columns, and leg size comes before throat thickness.
                this.repTabMan.RegCol(new ColValHead("f", "uw", this.scSign, "WeldFuw", ExplanationTableItem.Fuw), new ColValue("Fuw", this.sc, false, "class=\"right\" "), false);
                this.repTabMan.RegCol(new ColValHead("t", "w", this.thcSign, "LegSize", ExplanationTableItem.Ls), new ColValue("LegSizeStr", this.scc, false, "class=\"right\" "), false);
                this.repTabMan.RegCol(new ColValHead("t", "t", this.thcSign, "ThroatThicknessWeld", ExplanationTableItem.Th), new ColValue("DesignedThicknessStr", this.scc, false, "class=\"right\" "), false);
                this.repTabMan.RegCol(new ColValHead("L", null, this.thcSign, "WeldLength", ExplanationTableItem.L), new ColValue("Length", this.plc, false, "class=\"right\" "), false);
                // The temperature column, headed θ with the temperature converter, exists only in
                // the fire table.
                this.repTabMan.RegCol(new ColValHead("\u03b8", null, this.tempSign, "FireTemperature", ExplanationTableItem.Temperature), new ColValue("FireTemperature", this.temp, true, "class=\"right\" "), false);
                this.repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", this.scc, false, "class=\"right\" "), false);
                // The weld force header here is "w*", while the standard table uses "v*" for the
                // same Fn value.
                this.repTabMan.RegCol(new ColValHead("w*", "w", this.flcSign, "WeldUnitForceVw", ExplanationTableItem.VwForce), new ColValue("Fn", this.flc, true, "class=\"right\" "), false);
                this.repTabMan.RegCol(new ColValHead("&#981;v", "w", this.flcSign, "WeldResVw", ExplanationTableItem.VwRes), new ColValue("Rnd", this.flc, false, "class=\"right\" "), false);
                this.repTabMan.RegCol(new ColValHead("Ut", "t", this.chcSign, "Utilization", ExplanationTableItem.Ut), new ColValue("UnityCheckStress", this.chc, true, "class=\"right\" "), false);
                this.repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", this.csc, false, "class=\"right\" "), false);
                // Returning here keeps the standard columns from also being registered after the
                // fire set.
                return;
            }
            // In the standard table the load case is the third column, and throat thickness comes
            // before leg size.
            this.repTabMan.RegCol(new ColNameHead("Item", TableType.MainTable), new ColValue("Name", this.scc, false, "class=\"right\" "), false);
            this.repTabMan.RegCol(new ColNameHead("Edge", TableType.MainTable), new ColValue("JoinedItemName", this.scc, false, "class=\"right\" "), false);
            this.repTabMan.RegCol(new ColNameHead("Loads", TableType.MainTable), new ColValue("LoadCase", this.scc, false, "class=\"right\" "), false);

            this.repTabMan.RegCol(new ColValHead("f", "uw", this.scSign, "WeldFuw", ExplanationTableItem.Fuw), new ColValue("Fuw", this.sc, false, "class=\"right\" "), false);
            this.repTabMan.RegCol(new ColValHead("t", "t", this.thcSign, "ThroatThicknessWeld", ExplanationTableItem.Th), new ColValue("DesignedThicknessStr", this.scc, false, "class=\"right\" "), false);
            this.repTabMan.RegCol(new ColValHead("t", "w", this.thcSign, "LegSize", ExplanationTableItem.Ls), new ColValue("LegSizeStr", this.scc, false, "class=\"right\" "), false);
            this.repTabMan.RegCol(new ColValHead("v*", "w", this.flcSign, "WeldUnitForceVw", ExplanationTableItem.VwForce), new ColValue("Fn", this.flc, true, "class=\"right\" "), false);
            this.repTabMan.RegCol(new ColValHead("&#981;v", "w", this.flcSign, "WeldResVw", ExplanationTableItem.VwRes), new ColValue("Rnd", this.flc, false, "class=\"right\" "), false);
            this.repTabMan.RegCol(new ColValHead("U", "t", this.chcSign, "Utilization", ExplanationTableItem.Ut), new ColValue("UnityCheckStress", this.chc, true, "class=\"right\" "), false);
            // Detailing is the only column registered through RegBaseCol, and its flag comes from
            // base.isDetailing. The fire table has no detailing column.
            this.repTabMan.RegBaseCol(new ColNameHead("Detailing", TableType.MainTable), new ColValue("Detailing", this.bYNc, false, "class=\"right\" "), base.isDetailing);
            // Status closes both tables as their last column.
            this.repTabMan.RegCol(new ColNameHead("Status", TableType.MainTable), new ColValue("CheckStatus", this.csc, false, "class=\"right\" "), false);
        }
    }
}
