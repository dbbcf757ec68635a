using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Report;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Xunit;
using Report = Pelvilor.Common.Report.ReportBuilderBase.CriticalCombinationsReport;

namespace ZalveVan.Tests.Part055
{
    public class CombinationChapterTests
    {
        private sealed class Builder : ReportBuilderBase
        {
            public Builder() : base(null, CultureInfo.InvariantCulture)
            {
            }
        }

        private static List<CombinationCritical> Criticals()
        {
            return new List<CombinationCritical>
            {
                new CombinationCritical { Index = 1, Name = "CO1", CombinationType = CombinationType.ULS, LoadCase = new List<LoadCaseCalc> { new LoadCaseCalc { TypeOfLoadCase = TypeOfLoadCase.SW, Coeff = 1.35 } } },
                new CombinationCritical { Index = 2, Name = "CO2", CombinationType = CombinationType.SLS, LoadCase = new List<LoadCaseCalc> { new LoadCaseCalc { TypeOfLoadCase = TypeOfLoadCase.SW, Coeff = 1.0 }, new LoadCaseCalc { TypeOfLoadCase = TypeOfLoadCase.SN1, Coeff = 1.5 } } },
            };
        }

        [Fact]
        public void ChapterListsOnlyTheCombinationsTheResultsNamed()
        {
            var data = new CombinationsAndLoadCases();
            var indexes = new List<int> { 2, 2 };
            var report = new Report { IsAccidental = true, Altitude = 450, CriticalCombinationsIndex = indexes, CriticalCombinationsSimple = Report.GetExtremeCombinationCriticals(data, Criticals(), indexes, true) };
            var sb = new StringBuilder();

            new Builder().WriteCombiDescriptionChapter(CountryCode.CZ, report, data, new List<TypeOfLoadCase> { TypeOfLoadCase.SW, TypeOfLoadCase.SN1 }, sb, false);

            string html = sb.ToString();
            Assert.Single(report.CriticalCombinationsSimple);
            Assert.Contains("CO2", html);
            Assert.DoesNotContain("CO1", html);
            Assert.Contains("1.00·SW + 1.50·SN1", html);
            Assert.Contains("450 m", html);
            // Each table the chapter opens is closed.
            Assert.Equal(2, html.Split("<table").Length - 1);
            Assert.Equal(2, html.Split("</table>").Length - 1);
        }

        [Fact]
        public void ReactionChapterSumsTheCombinationsLoadCasesWithSelfWeightFromTheModel()
        {
            var snow = new LoadCasesReaction3D { TypeOfLoadCase = TypeOfLoadCase.SN1, NodeReaction3D = new List<Reaction3D> { new Reaction3D(0, 0, 10) { NodeName = "A" } } };
            var selfWeight = new ModelSWReaction3D { ModelId = 1, NodeReaction3D = new List<Reaction3D> { new Reaction3D(0, 0, 4) { NodeName = "A" } } };
            var sb = new StringBuilder();

            new Builder().WriteReactionChapter(CountryCode.CZ, new CombinationsAndLoadCases(), Criticals(), null, new List<LoadCasesReaction3D> { snow }, selfWeight, new Dictionary<int, string> { { 1, "Z200" } }, sb, false);

            string html = sb.ToString();
            Assert.Contains("Z200", html);
            Assert.Contains("5.40", html);
            Assert.Contains("19.00", html);
            Assert.Equal(html.Split("<table").Length, html.Split("</table>").Length);
        }

        [Fact]
        public void ReportSettingAllKeepsEveryCombinationAndPairs()
        {
            var data = new CombinationsAndLoadCases { CombinationReportSettings = new CombinationReportSettings { ReportType = ReportTypeEnum.All } };
            var criticals = Criticals();

            Assert.Equal(2, Report.GetExtremeCombinationCriticals(data, criticals, new List<int>()).Count);
            var pairs = new List<(CombinationCritical, CombinationCritical)> { (criticals[0], criticals[1]), (criticals[1], criticals[1]) };
            Assert.Single(Report.GetExtremeCombinationCriticals(new CombinationsAndLoadCases(), pairs, new List<int> { 1 }));
        }
    }
}
