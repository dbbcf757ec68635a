/*
 * Writes the HK code sections of the connection report. GenerateReport creates one builder per
 * result family, each given the same StringBuilder, model, explanation table and
 * model.Setup.Explanation flag, plus its own result collection and output type. It then calls
 * AppendReportData on each builder in the order they were added. AppendCodeSetupValues appends
 * code setup table rows, but only when the setup is a CodeSetupItemHKG.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.HK.ReportBuilders;

namespace ConModeler.Report.HtmlReport.HK
{
    /// <summary>
    /// ReportsFasadeHK
    /// </summary>
    public class ReportsFasadeHK : Common.ReportHelpers.IReportGenerator
    {
        /// <summary>
        /// ReportsFasadeHK constructor
        /// </summary>
        public ReportsFasadeHK() { }

        /// <summary>
        /// GenerateReport
        /// </summary>
        /// <param name="report">report string builder</param>
        /// <param name="model">report model</param>
        /// <param name="explanationTable">explanation table</param>
        public void GenerateReport(StringBuilder report,
            ConnItemReportModel model,
            IList<ExplanationTableItem> explanationTable)
        {
            // The list holds six builders, or seven when the concrete block builder is added
            // below.
            IList<IReportBuilder> reportBuilders = new List<IReportBuilder>();

            // Timber bolts use a builder without the HK suffix, given model.BoltResultsTimber and
            // the Wood_bolt output type.
            reportBuilders.Add(new TimberBoltReportBuilder(
                boltResults: model.BoltResultsTimber,
                report: report,
                model: model,
                explanationTable: explanationTable,
                explanation: model.Setup.Explanation,
                boltOutputType: PrideZa.ConnectionBasicTypes.Data.ConnOutputType.Wood_bolt));

            // Standard bolts, preloaded bolts, anchors and anchors in compression each take their
            // own result collection from the model and the ConnOutputType named beside it.
            reportBuilders.Add(new BoltReportBuilderHK(
                boltResults: model.BoltResults,
                report: report,
                model: model,
                explanationTable: explanationTable,
                explanation: model.Setup.Explanation,
                boltOutputType: PrideZa.ConnectionBasicTypes.Data.ConnOutputType.bolt));

            // Preloaded bolts read model.BoltResultsPre, a separate collection from the
            // model.BoltResults passed to the standard bolt builder.
            reportBuilders.Add(new PreloadedBoltReportBuilderHK(
                boltResults: model.BoltResultsPre,
                report: report,
                model: model,
                explanationTable: explanationTable,
                explanation: model.Setup.Explanation,
                boltOutputType: PrideZa.ConnectionBasicTypes.Data.ConnOutputType.preloaded_bolt));

            reportBuilders.Add(new AnchorReportBuilderHK(
                results: model.BoltResultsAnchor,
                report: report,
                model: model,
                explanationTable: explanationTable,
                explanation: model.Setup.Explanation,
                boltOutputType: PrideZa.ConnectionBasicTypes.Data.ConnOutputType.anchors));

            // Anchors in compression read model.BoltsAnchorCompression, a separate collection from
            // model.BoltResultsAnchor.
            reportBuilders.Add(new AnchorInCompressionReportBuilderHK(
                results: model.BoltsAnchorCompression,
                report: report,
                model: model,
                explanationTable: explanationTable,
                explanation: model.Setup.Explanation,
                boltOutputType: PrideZa.ConnectionBasicTypes.Data.ConnOutputType.AnchorInCompression));

            // The weld and concrete block builders take no output type argument because their
            // constructors fix it. In its non-fire layout, WeldReportBuilderHK reads the first
            // element of the model.WeldResults it receives here.
            reportBuilders.Add(new WeldReportBuilderHK(
                results: model.WeldResults,
                report: report,
                model: model,
                explanationTable: explanationTable,
                explanation: model.Setup.Explanation));

            //although the concrete block analysis is performed for anchors with stand-off, the results are omitted in the report
            //because they do not take the gap and grout layers into account
            if (!model.Editor.AreStandoffAnchors())
            {
                reportBuilders.Add(new ConcreteBlockReportBuilderHK(
                    results: model.ConcreteBlockResults,
                    report: report,
                    model: model,
                    explanationTable: explanationTable,
                    explanation: model.Setup.Explanation));
            }

            // Appending starts only after every builder exists and follows list order: timber
            // bolts, bolts, preloaded bolts, anchors, anchors in compression, welds, then the
            // concrete block when it was added.
            foreach (IReportBuilder reportBuilder in reportBuilders)
            {
                reportBuilder.AppendReportData();
            }
        }

        /// <summary>
        /// Append code setup values
        /// </summary>
        /// <param name="sb">result string builder</param>
        /// <param name="model">report model</param>
        /// <param name="setup">code setup item</param>
        public void AppendCodeSetupValues(StringBuilder sb, ConnReportModel model, CodeSetupItem setup)
        {
            // Captions and reference texts come from the project resources.
            // ResourceManager.GetString returns null when a key is missing.
            System.Resources.ResourceManager resM = Properties.Resources.ResourceManager;
            GALVENO.UI.Common.Converters.BooleanToYesNoStringConverter cYN = new GALVENO.UI.Common.Converters.BooleanToYesNoStringConverter();
            GALVENO.UI.Common.Converters.EnumToStringConverter cEnumStr = new GALVENO.UI.Common.Converters.EnumToStringConverter();
            CI.Common.UnitConverters.CoeffConverter cC = new CI.Common.UnitConverters.CoeffConverter();
            // cTTWith is the sign string produced by converting 1.0 with the signOnly parameter.
            // It fills the third cell of every row formatted with cC, while rows formatted with
            // cYN, plain text rows and the fire rows pass an empty string.
            string cTTWith = cC.Convert(1.0, typeof(string), "signOnly", model.RequiredCulture).ToString();

            // The pattern match both filters and casts. For any setup that is not a
            // CodeSetupItemHKG, including null, nothing is appended.
            if (setup is CodeSetupItemHKG codeSetupItemHKG)
            {
                // Degradation of materials
                if (model.Editor.ActualContext.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.FireResistance)
                {
                    // The fire design service is resolved from the editor's Unity container at
                    // call time, and Unity throws if it cannot resolve IFireDesignService.
                    var settingService = Unity.UnityContainerExtensions.Resolve<GALVENO.Services.Steel.FireDesign.IFireDesignService>(model.Editor.Container);
                    var fireSettings = settingService.FireDesignSettings;

                    // Each degradation row leaves the second and third cells empty. Its fourth
                    // cell uses a resource key made of a prefix plus the setting's ToString(); for
                    // example, "SteelPlatesReference" followed by the name of the
                    // MaterialDegradationSteelPlates value. A setting with no matching key yields
                    // null text.
                    ConnReportHelper.AppendTableLine(sb, string.Format("{0} - {1}", resM.GetString("MaterialDegradation", model.RequiredCulture), resM.GetString("SteelPlates", model.RequiredCulture)),
                        string.Empty, string.Empty, resM.GetString("SteelPlatesReference" + fireSettings.MaterialDegradationSteelPlates.ToString(), model.RequiredCulture));

                    ConnReportHelper.AppendTableLine(sb, string.Format("{0} - {1}", resM.GetString("MaterialDegradation", model.RequiredCulture), resM.GetString("Welds", model.RequiredCulture)),
                        string.Empty, string.Empty, resM.GetString("WeldsReference" + fireSettings.MaterialDegradationWelds.ToString(), model.RequiredCulture));

                    ConnReportHelper.AppendTableLine(sb, string.Format("{0} - {1}", resM.GetString("MaterialDegradation", model.RequiredCulture), resM.GetString("Bolts", model.RequiredCulture)),
                        string.Empty, string.Empty, resM.GetString("BoltsReference" + fireSettings.MaterialDegradationBolts.ToString(), model.RequiredCulture));
                }

                //EN part 1.1
                ConnReportHelper.AppendTableLine(sb, resM.GetString("MatFactorGammaM1_HK", model.RequiredCulture),
                    cC.Convert(codeSetupItemHKG.GammaM1(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                    cTTWith,
                    Resources.CodeReferences.HK.MaterialFactor);
                // Each code value is computed by a CodeSetupItemHKG method from
                // model.Data.MainData.CodeSetup.LibData and formatted through cC with
                // model.RequiredCulture. GammaM1 and GammaM2 cite the same HK MaterialFactor
                // reference.
                ConnReportHelper.AppendTableLine(sb, resM.GetString("MatFactorGammaM2_HK", model.RequiredCulture),
                    cC.Convert(codeSetupItemHKG.GammaM2(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                    cTTWith,
                    Resources.CodeReferences.HK.MaterialFactor);
                ConnReportHelper.AppendTableLine(sb, resM.GetString("PartSafetyFactCrtGammaM_HK", model.RequiredCulture),
                    cC.Convert(codeSetupItemHKG.GammaM(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                    cTTWith,
                    Resources.CodeReferences.HK.PartSafetyFactCrt);
                // The plastic strain row, like the later GNL, anchor stiffness, detailing and
                // deformation rows, fetches its reference text through GetString without a
                // culture. That lookup resolves against the current UI culture rather than
                // model.RequiredCulture.
                ConnReportHelper.AppendTableLine(sb, resM.GetString("PlasticStrain", model.RequiredCulture),
                 cC.Convert(codeSetupItemHKG.PlasticStrain(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), cTTWith, resM.GetString("LimitPlasticStrain"));
                // AnalysisGNL is a boolean shown through cYN, so its third cell is empty.
                ConnReportHelper.AppendTableLine(sb, resM.GetString("AnalysisGNL", model.RequiredCulture),
                 cYN.Convert(codeSetupItemHKG.AnalysisGNL(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), string.Empty, resM.GetString("AnalysisGNLTT"));
                ConnReportHelper.AppendTableLine(sb, resM.GetString("FrictionCoefficientPbolt_HK", model.RequiredCulture),
                 cC.Convert(codeSetupItemHKG.FrictionCoefficientPbolt(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), cTTWith, Resources.CodeReferences.HK.PreBoltFrictionCoeff);

                //HKG part 1.8
                ConnReportHelper.AppendTableLine(sb, resM.GetString("FilletWeldCheckHK", model.RequiredCulture), codeSetupItemHKG.GetFilletWeldCheckMethod(model.Data.MainData.CodeSetup.LibData), string.Empty, Resources.CodeReferences.HK.WeldFilletCheck);
                // The fillet weld row above passes GetFilletWeldCheckMethod's result as its value
                // without any converter. The anchor stiffness length goes back to cC and cTTWith.
                ConnReportHelper.AppendTableLine(sb, resM.GetString("AnchorStiffCalcLength", model.RequiredCulture), cC.Convert(codeSetupItemHKG.AnchorStiffCalcLength(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), cTTWith, resM.GetString("AnchorStiffCalcLengthExplanation"));


                //former HKG part 2
                ConnReportHelper.AppendTableLine(sb, resM.GetString("CheckDetailing", model.RequiredCulture), cYN.Convert(codeSetupItemHKG.CheckDetailing(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                "", resM.GetString("CheckDetailing_HK"));
                // DistanceDiameterBetween is formatted with cC and cTTWith and cites the HK bolt
                // detailing distance reference.
                ConnReportHelper.AppendTableLine(sb, resM.GetString("DistanceDiameterBetween", model.RequiredCulture), cC.Convert(codeSetupItemHKG.DistanceDiameterBetween(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), cTTWith, Resources.CodeReferences.HK.DetailingDistBetweenBolts);

                //HKG part 1.9
                ConnReportHelper.AppendTableLine(sb, resM.GetString("LimitDeformationCheck", model.RequiredCulture),
                       cYN.Convert(setup.LimitDeformationCheck(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                        string.Empty, resM.GetString("LocalDefCheckCIDECT"));

                // LimitDeformationCheck and LimitDeformation are called on setup rather than
                // codeSetupItemHKG, and both refer to the same object here.
                ConnReportHelper.AppendTableLine(sb, resM.GetString("LimitDeformation", model.RequiredCulture), cC.Convert(setup.LimitDeformation(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture),
                 cTTWith, resM.GetString("LocalDefLimitCIDECT"));

                // The braced frame stiffness row is the only one that cites an EN code reference
                // instead of an HK reference or a resource string.
                ConnReportHelper.AppendTableLine(sb, resM.GetString("StiffnessFrameBracedIS", model.RequiredCulture), cYN.Convert(codeSetupItemHKG.StiffnessFrameBraced(model.Data.MainData.CodeSetup.LibData), typeof(string), null, model.RequiredCulture), "", Resources.CodeReferences.EN.BracedSystemStiffness);
            }
        }
    }
}
