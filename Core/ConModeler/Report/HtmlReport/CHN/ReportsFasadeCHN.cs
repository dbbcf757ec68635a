using System.Collections.Generic;
using System.Text;
using CI.Common.UnitConverters;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.ReportHelpers;
using GALVENO.UI.Common.Converters;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.CHN
{
    /// <summary>
    /// The report's tables by the Chinese code (GB 50017): bolts, preloaded bolts, welds and concrete
    /// blocks in that order (anchors are not checked by it), and the code setup's values.
    /// </summary>
    public class ReportsFasadeCHN : IReportGenerator
    {
        public void GenerateReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            IList<IReportBuilder> builders = new List<IReportBuilder>
            {
                new TimberBoltReportBuilder(model.BoltResultsTimber, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.Timber),
                new BoltReportBuilderCHN(model.BoltResults, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.Bolt),
                new PreloadedBoltReportBuilderCHN(model.BoltResultsPre, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.SlipResistantBolt),
                new WeldReportBuilderCHN(model.WeldResults, report, model, explanationTable, model.Setup.Explanation)
            };

            if (!model.Editor.AreStandoffAnchors())
            {
                builders.Add(new ConcreteBlockReportBuilderCHN(model.ConcreteBlockResults, report, model, explanationTable, model.Setup.Explanation));
            }

            foreach (IReportBuilder builder in builders)
            {
                builder.AppendReportData();
            }
        }

        public void AppendCodeSetupValues(StringBuilder sb, ConnReportModel model, CodeSetupItem setup)
        {
            var rm = Properties.Resources.ResourceManager;
            var yesNo = new BooleanToYesNoStringConverter();
            var coeff = new CoeffConverter();
            string unit = coeff.Convert(1.0, typeof(string), "signOnly", model.RequiredCulture).ToString();
            var data = model.Data.MainData.CodeSetup.LibData;
            ConnReportHelper.AppendTableLine(sb, rm.GetString("FrictionCoefficientPbolt", model.RequiredCulture), coeff.Convert(setup.FrictionCoefficientPbolt(data), typeof(string), null, model.RequiredCulture), unit, Resources.CodeReferences.CHN.PreBoltFrictionCoeff);
            ConnReportHelper.AppendTableLine(sb, rm.GetString("PlasticStrain", model.RequiredCulture), coeff.Convert(setup.PlasticStrain(data), typeof(string), null, model.RequiredCulture), unit, string.Empty);
            ConnReportHelper.AppendTableLine(sb, rm.GetString("CheckDetailing", model.RequiredCulture), yesNo.Convert(setup.CheckDetailing(data), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
            ConnReportHelper.AppendTableLine(sb, rm.GetString("LimitDeformationCheck", model.RequiredCulture), yesNo.Convert(setup.LimitDeformationCheck(data), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
            ConnReportHelper.AppendTableLine(sb, rm.GetString("LimitDeformation", model.RequiredCulture), coeff.Convert(setup.LimitDeformation(data), typeof(string), null, model.RequiredCulture), unit, string.Empty);
            ConnReportHelper.AppendTableLine(sb, rm.GetString("AnalysisGNL", model.RequiredCulture), yesNo.Convert(setup.AnalysisGNL(data), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
        }
    }
}
