/*
 * Builds the SNIP part of an HTML connection report. GenerateReport makes one report builder per
 * result category and then runs them in list order. Every builder gets the same StringBuilder,
 * model and explanation table, so their sections appear one after another. AppendCodeSetupValues
 * writes rows of code-setup values, but only when the setup is the RUS variant, and in fire
 * analysis it adds material degradation rows first. Two private helpers turn the welding-type enum
 * name into a localised label and reduce a numeric string to a whole number.
 */
using Unity;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using CI.ApplicationSettings.FireDesign;
using GALVENO.Services.Steel.FireDesign;
using GALVENO.UI.Common.Converters;
using CI.Common.UnitConverters;
using PrideZa.ConnectionBasicTypes.Data;
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using ConModeler.ConnectionPlugIn;
using System.Resources;
using System.Windows;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.OpenModel;
using CI.GraphicModel;
using ConModeler.Properties;

namespace ConModeler.Report.HtmlReport.SNIP
{
    #region class ReportsFasadeSNIP

    /// <summary>
    /// Facade of reports for the SNIP design code
    /// </summary>
    public class ReportsFasadeSNIP : IReportGenerator
    {
        public ReportsFasadeSNIP()
        {
        }

        /// <summary>
        /// generates reports
        /// </summary>
        /// <param name="report">StringBuilder report</param>
        public void GenerateReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            // The builders are collected first and run afterwards. All of them write to the same
            // StringBuilder, so the order of the Add calls below sets the order of the sections in
            // the report.
            IList<IReportBuilder> reportBuilders = new List<IReportBuilder>();

            reportBuilders.Add(new TimberBoltReportBuilder(model.BoltResultsTimber, report, model,
                explanationTable, model.Setup.Explanation, ConnOutputType.TIMBER_BOLT));

            reportBuilders.Add(new BoltReportBuilderSNIP(model.BoltResults, report, model,
                explanationTable, model.Setup.Explanation, ConnOutputType.BOLT));
            
            reportBuilders.Add(new PreloadedBoltReportBuilderSNIP(model.BoltResultsPre, report, model,
                explanationTable, model.Setup.Explanation, ConnOutputType.PRELOADED_BOLT));

            reportBuilders.Add(new AnchorReportBuilderSNIP(model.BoltResultsAnchor, report, model,
                explanationTable, model.Setup.Explanation, ConnOutputType.ANCHOR));

            reportBuilders.Add(new AnchorInCompressionReportBuilderSNIP(model.BoltsAnchorCompression, report, model,
                explanationTable, model.Setup.Explanation, ConnOutputType.ANCHOR_IN_COMPRESSION));

            // No output type is passed here, because the weld builder's own constructor fixes it
            // to WELD.
            reportBuilders.Add(new WeldReportBuilderSNIP(model.WeldResults, report, model,
            explanationTable, model.Setup.Explanation));
            
            // The concrete block section is left out when the anchors are standoff anchors.
            if(!model.Editor.AreStandoffAnchors())
                reportBuilders.Add(new ConcreteBlockReportBuilderSNIP(model.ConcreteBlockResults, report, model, explanationTable, model.Setup.Explanation));

            // The base-plate shear section is left out when the force is carried by the shear lug
            // alone.
            if (!model.Editor.IsBasePlateForceTransferedByShearLugOnly())
                reportBuilders.Add(new BasePlateShearReportBuilderSNIP(model.BasePlateShear, report, model, explanationTable, model.Setup.Explanation));

            // Each builder appends its own data in turn, so a builder added later can only write
            // after the ones before it.
            foreach (IReportBuilder builder in reportBuilders)
            {
                builder.AppendReportData();
            }
        }

        public void AppendCodeSetupValues(StringBuilder sb, ConnReportModel model, CodeSetupItem setup)
        {

            // Every label below is looked up in this resource manager for model.RequiredCulture.
            var res = ConModeler.Properties.Resources.ResourceManager;
            var bConv = new BooleanToYesNoStringConverter();
            var angleConv = new CoeffConverter();
            var enumConv = new EnumToStringConverter();
            // Asked with the "signOnly" parameter, the converter returns text that is reused as
            // the third cell of the numeric rows below.
            string signUnit = angleConv.Convert(1.0, typeof(string), "signOnly", model.RequiredCulture).ToString();

            // Only a RUS setup produces rows. Any other setup type, or null, leaves sb unchanged.
            var setupRUS = setup as CodeSetupItemRUS;

            if (setupRUS != null)
            {
                // The fire rows are written only when the header's analysis check is FIRE, and
                // they come before every other row.
                if (model.Editor.ActualContext.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.FIRE)
                {
                    // The fire settings come from the Unity container held by the editor.
                    var service = model.Editor.Container.Resolve<IFireDesignService>();
                    ISteelFireDesignSettings settings = service.FireDesignSettings;

                    // Each row has four cells: label, value, third column and reference. The
                    // reference key is built by appending the setting value to
                    // "SteelPlatesReference", so every possible setting value needs a matching
                    // resource entry, or GetString returns null for that cell.
                    ConnReportHelper.AppendTableLine(sb, new object[] 
                    {
                        $"{res.GetString("MaterialDegradation",model.RequiredCulture)} - {res.GetString("SteelPlates", model.RequiredCulture)}", 
                        "", 
                        "", 
                        res.GetString("SteelPlatesReference" + settings.MaterialDegradationSteelPlates,model.RequiredCulture)});
                    ConnReportHelper.AppendTableLine(sb, new object[] 
                    { 
                        $"{res.GetString("MaterialDegradation", model.RequiredCulture)} - {res.GetString("Welds", model.RequiredCulture)}", 
                        "", 
                        "", 
                        res.GetString("WeldsReference" + settings.MaterialDegradationWelds,model.RequiredCulture) });
                    ConnReportHelper.AppendTableLine(sb, new object[] 
                    { 
                        $"{res.GetString("MaterialDegradation", model.RequiredCulture)} - {res.GetString("Bolts", model.RequiredCulture)}", 
                        "", 
                        "", 
                        res.GetString("BoltsReference" + settings.MaterialDegradationBolts, model.RequiredCulture) });
                }

                // From here on, each value is read from model.Data.MainData.CodeSetup.LibData
                // through a method of the setup.
                ConnReportHelper.AppendTableLine(sb, new object[]
                {
                    res.GetString("StopAtLimitStrain",model.RequiredCulture), 
                    bConv.Convert(setupRUS.StopAtLimitStrain(model.Data.MainData.CodeSetup.LibData),typeof(string), null, model.RequiredCulture),
                    "",""
                });

               ConnReportHelper.AppendTableLine(sb, new object[]
               {
                    res.GetString("CheckDetailing",model.RequiredCulture), 
                    bConv.Convert(setupRUS.CheckDetailing(model.Data.MainData.CodeSetup.LibData),typeof(string), null, model.RequiredCulture),
                    "",
                    Report.HtmlReport.Resources.CodeReferences.SNIP.Detailing
               });


                ConnReportHelper.AppendTableLine(sb, new object[] 
                {
                    res.GetString("FrictionCoefficientPboltSNIP",model.RequiredCulture),
                    angleConv.Convert(setup.FrictionCoefficientPbolt(model.Data.MainData.CodeSetup.LibData),typeof(string), null, model.RequiredCulture),
                    signUnit,
                    Report.HtmlReport.Resources.CodeReferences.SNIP.PreBoltFrictionCoeff
                });
                ConnReportHelper.AppendTableLine(sb, new object[]
                {
                    res.GetString("PreloadedBoltsLoadTypeSNIP", model.RequiredCulture),
                    enumConv.Convert(setupRUS.GetPreloadedBoltsLoadTypeSNIP(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                    "",
                    Report.HtmlReport.Resources.CodeReferences.SNIP.PreBoltLoadType
                });

                // The enum is first turned into its name and then mapped to a localised label. If
                // the converter yields null, the null-conditional passes null on, and the switch's
                // default returns an empty string.
                ConnReportHelper.AppendTableLine(sb, new object[]
                {
                    res.GetString("WeldingTypeSNIP", model.RequiredCulture),
                    WeldingTypeSnipConverter(enumConv.Convert(setupRUS.GetWeldingTypeSNIP(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture)?.ToString(), model),
                    "",
                    Report.HtmlReport.Resources.CodeReferences.SNIP.WeldingType
                });
                // Here the value is formatted with InvariantCulture rather than the report
                // culture, because ConvertToIntStr parses with InvariantCulture. If the converter
                // gave "8.00", the cell would show "8".
                ConnReportHelper.AppendTableLine(sb, new object[]
                {
                    res.GetString("AnchorLenStiff",model.RequiredCulture),
                    ConvertToIntStr(angleConv.Convert(setupRUS.AnchorLenStiff(model.Data.MainData.CodeSetup.LibData),typeof(string), null, CultureInfo.InvariantCulture)),
                    signUnit,
                    "EN 1993-1-8 - Table 6.11"
                });

                ConnReportHelper.AppendTableLine(sb, new object[]
                {
                    res.GetString("ServiceFactorSNIP", model.RequiredCulture),
                    angleConv.Convert(setupRUS.Structural_Fi(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                    signUnit,
                    Report.HtmlReport.Resources.CodeReferences.SNIP.ServiceFactor
                });

                ConnReportHelper.AppendTableLine(sb, new object[]
                {
                    res.GetString("PlasticStrain", model.RequiredCulture),
                    angleConv.Convert(setupRUS.PlasticStrain(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                    signUnit,
                    "EN 1993-1-5 - Cl.C.8"
                });

                ConnReportHelper.AppendTableLine(sb, new object[]
                {
                    res.GetString("LimitDeformationCheck", model.RequiredCulture),
                    bConv.Convert(setup.LimitDeformationCheck(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                    "", ""
                });

                ConnReportHelper.AppendTableLine(sb, new object[]
                {
                    res.GetString("LimitDeformation", model.RequiredCulture),
                    angleConv.Convert(setup.LimitDeformation(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                    signUnit,
                    "CIDECT DG 1, 3 - 1.1"
                });

                // This reference cell is resource text looked up without a culture argument, so it
                // follows the current UI culture rather than model.RequiredCulture.
                ConnReportHelper.AppendTableLine(sb, new object[]
                {
                    res.GetString("AnalysisGNL", model.RequiredCulture),
                    bConv.Convert(setup.AnalysisGNL(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                    "",
                   res.GetString("AnalysisGNLTT")
                });

                ConnReportHelper.AppendTableLine(sb, new object[]
                {
                res.GetString("BracedSystem", model.RequiredCulture),
                bConv.Convert(setup.StiffnessFrameBraced(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                "", ""
                });

            }
        }

        /// <summary>
        /// Maps the four known enum names to localised weld-type labels. Any other name, including
        /// null, gives an empty string.
        /// </summary>
        private string WeldingTypeSnipConverter (string weldingTypeSnip, ConnReportModel model)
        {
            var res = ConModeler.Properties.Resources.ResourceManager;
            switch (weldingTypeSnip)
            {
                case "Automatic":
                    return res.GetString("WeldType_Automatic",model.RequiredCulture);
                case "AutomaticAndMachine":
                    return res.GetString("WeldType_AutomaticAndMachine", model.RequiredCulture);
                case "Manual":
                    return res.GetString("WeldType_Manual", model.RequiredCulture);
                case "ManualSmallRodDiam":
                    return res.GetString("WeldType_ManualSmallRodDiam", model.RequiredCulture);
                default:
                return string.Empty;
            }
           
        }

        /// <summary>
        /// Turns a formatted number into whole-number text. value must not be null, since ToString
        /// is called on it directly.
        /// </summary>
        private string ConvertToIntStr (object value)
        {
            double res;
            // The parse uses the same InvariantCulture that the caller used for formatting, so a
            // decimal point and thousands separators are both accepted.
            if (double.TryParse(value.ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out res))
            {
                // Convert.ToInt32 rounds to the nearest integer, with ties going to the even one:
                // 2.5 gives "2" and 3.5 gives "4". A value outside the Int32 range throws
                // OverflowException.
                return Convert.ToInt32(res).ToString();
            }
            // Text that cannot be parsed leaves the cell empty instead of throwing.
            return string.Empty;
        }
    }
    #endregion
}
