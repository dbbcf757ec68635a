using System.Collections.Generic;
using System.Text;
using CI.Common.UnitConverters;
using ConModeler.ConnectionPlugIn;
using GALVENO.UI.Common.Converters;
using PrideZa.ConnectionBasicTypes.Data;
using Unity;

namespace ConModeler.Report.HtmlReport.EN
{
    /// <summary>
    /// The report of a connection checked by EN 1993-1-8: for a stress analysis the summary, the
    /// plates, then the bolts', preloaded bolts', anchors', welds' and concrete blocks' tables with
    /// their EN formulas (CheckEquationsFactory), then the buckling; for a stiffness analysis the
    /// stiffness tables. The code setup lists the common setup's values.
    /// </summary>
    public class CheckResultsReportEN : ICodeDependentReport
    {
        public void CreateDetailedReport(StringBuilder report, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            var analysis = ((IConnectionDataRepository)model.Editor).DataWs.HeaderData.AnalysisCheck;
            if (analysis == ConnectionHeaderData.AnalysisCheckType.Stiffness)
            {
                CommonReports.AddResTableStiffness(report, model, explanationTable);
                CommonReports.AddResTableStiffnessAxial(report, model);
                return;
            }

            if (analysis == ConnectionHeaderData.AnalysisCheckType.TotalCapacity)
            {
                CommonReports.AddResTableTotalCapacity(report, model);
            }

            CommonReports.AddResTableSummary(report, model);
            if (model.Setup.ResPlates)
            {
                CommonReports.AddResTablePlate(report, model, explanationTable);
                CommonReports.AddResTableDeformationPlate(report, model, explanationTable);
            }

            var builders = new List<IReportBuilder>
            {
                new TimberBoltReportBuilder(model.BoltResultsTimber, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.Timber),
                new BoltReportBuilderEN(model.BoltResults, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.Bolt),
                new PreloadedBoltReportBuilderEN(model.BoltResultsPre, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.SlipResistantBolt),
                new AnchorReportBuilderEN(model.BoltResultsAnchor, report, model, explanationTable, model.Setup.Explanation, ConnOutputType.PossibleAnchorSteel),
                new WeldReportBuilderEN(model.WeldResults, report, model, explanationTable, model.Setup.Explanation)
            };
            if (!model.Editor.AreStandoffAnchors())
            {
                builders.Add(new ConcreteBlockReportBuilderEN(model.ConcreteBlockResults, report, model, explanationTable, model.Setup.Explanation));
            }

            foreach (IReportBuilder builder in builders)
            {
                builder.AppendReportData();
            }

            CommonReports.AddResTableBuckling(report, model);
        }

        public void CreateOnePageReport(StringBuilder report, ConnItemReportModel model)
        {
            var analysis = ((IConnectionDataRepository)model.Editor).DataWs.HeaderData.AnalysisCheck;
            if (analysis == ConnectionHeaderData.AnalysisCheckType.Stiffness)
            {
                CommonReports.AddResTableStiffness(report, model, null);
                CommonReports.AddResTableStiffnessAxial(report, model);
                return;
            }

            CommonReports.AddResTableSummary(report, model);
            if (analysis == ConnectionHeaderData.AnalysisCheckType.TotalCapacity)
            {
                CommonReports.AddResTableTotalCapacity(report, model);
            }
        }

        public void AddCodeSetup(StringBuilder sb, ConnReportModel model, IUnityContainer container, ConnItemReportModel itemModel)
        {
            var rm = Properties.Resources.ResourceManager;
            sb.AppendLine("<div class=\"nobreak\">");
            ConnReportHelper.AppendHeaderTableLine(1, sb, rm.GetString("CodeSettings", model.RequiredCulture), model.RequiredCulture, rm.GetString("Item", model.RequiredCulture), rm.GetString("Value", model.RequiredCulture), rm.GetString("Unit", model.RequiredCulture), rm.GetString("Reference", model.RequiredCulture));
            CodeSetupItem setup = new CodeSetupFactory(container).CreateType(model.Data.MainData.CodeSetup.TypeId);
            var yesNo = new BooleanToYesNoStringConverter();
            var coeff = new CoeffConverter();
            string unit = coeff.Convert(1.0, typeof(string), "signOnly", model.RequiredCulture).ToString();
            var data = model.Data.MainData.CodeSetup.LibData;
            ConnReportHelper.AppendTableLine(sb, rm.GetString("FrictionCoeff", model.RequiredCulture), coeff.Convert(setup.FrictionCoeff(data), typeof(string), null, model.RequiredCulture), unit, "EN 1993-1-8 - 6.2.2");
            ConnReportHelper.AppendTableLine(sb, rm.GetString("FrictionCoefficientPbolt", model.RequiredCulture), coeff.Convert(setup.FrictionCoefficientPbolt(data), typeof(string), null, model.RequiredCulture), unit, "EN 1993-1-8 - 3.9.1");
            ConnReportHelper.AppendTableLine(sb, rm.GetString("PlasticStrain", model.RequiredCulture), coeff.Convert(setup.PlasticStrain(data), typeof(string), null, model.RequiredCulture), unit, "EN 1993-1-5 - C.8");
            ConnReportHelper.AppendTableLine(sb, rm.GetString("CheckDetailing", model.RequiredCulture), yesNo.Convert(setup.CheckDetailing(data), typeof(string), null, model.RequiredCulture), string.Empty, Resources.CodeReferences.EN.BoltAnchorDetailing);
            ConnReportHelper.AppendTableLine(sb, rm.GetString("LimitDeformationCheck", model.RequiredCulture), yesNo.Convert(setup.LimitDeformationCheck(data), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
            ConnReportHelper.AppendTableLine(sb, rm.GetString("LimitDeformation", model.RequiredCulture), coeff.Convert(setup.LimitDeformation(data), typeof(string), null, model.RequiredCulture), unit, string.Empty);
            ConnReportHelper.AppendTableLine(sb, rm.GetString("AnalysisGNL", model.RequiredCulture), yesNo.Convert(setup.AnalysisGNL(data), typeof(string), null, model.RequiredCulture), string.Empty, string.Empty);
            ConnReportHelper.AppendTableLine(sb, rm.GetString("StiffnessFrameBraced", model.RequiredCulture), yesNo.Convert(setup.StiffnessFrameBraced(data), typeof(string), null, model.RequiredCulture), string.Empty, Resources.CodeReferences.EN.BracedSystemStiffness);
            sb.AppendLine("</table>");
            sb.AppendLine("</div>");
        }
    }
}
