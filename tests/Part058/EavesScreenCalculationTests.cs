using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CI;
using Instances;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common.Profiles;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Xunit;
using Report = Pelvilor.Common.Report.ReportBuilderBase.CriticalCombinationsReport;
using static ZalveVan.Tests.Part054Cantilever.EavesControllerTests;

namespace ZalveVan.Tests.Part058
{
    /// <summary>
    /// The computing under the eaves screen (EavesViewModel holds WPF types, so it is followed in
    /// the code): the data its GetModel builds after InitializeViewModel and the same-span
    /// hand-over, run as its calculate runs it (EavesController with the EavesCheckService).
    /// </summary>
    [Collection("ProfileCatalogues")]
    public class EavesScreenCalculationTests
    {
        private static LoadCase Case(TypeOfLoadCase type, float gamma) => new LoadCase(type.ToString(), type, CombinationStructure.Roof, gamma, 0.85f, 0.6f, 0.5f, 0f);

        private static Combination Combination(int id, CombinationType type, LoadSituationType situation, params (TypeOfLoadCase, Multiply)[] cases) => new Combination
        {
            Id = id, CombinationType = type, LoadSituation = situation, LoadSituationHorizontal = situation,
            LoadCases = cases.Select(c => new LoadCaseInCombination(c.Item1, c.Item2)).ToList()
        };

        /// <summary>Load cases and combinations as the same-span screen may hand them on (UpdateLoadFactors), with an accidental snow one.</summary>
        private static CombinationsAndLoadCases SameSpanCombinations()
        {
            var result = new CombinationsAndLoadCases();
            foreach (var type in new[] { TypeOfLoadCase.SW, TypeOfLoadCase.DLr, TypeOfLoadCase.SN1, TypeOfLoadCase.WUr, TypeOfLoadCase.SAd1 })
                result.LoadCases.Add(Case(type, type == TypeOfLoadCase.SAd1 ? 1f : type <= TypeOfLoadCase.DLr ? 1.35f : 1.5f));
            result.CombinationsULS.Combinations.Add(Combination(1, CombinationType.ULS, LoadSituationType.UDP,
                (TypeOfLoadCase.SW, Multiply.Gamma), (TypeOfLoadCase.DLr, Multiply.Gamma), (TypeOfLoadCase.SN1, Multiply.Gamma)));
            result.CombinationsULS.Combinations.Add(Combination(2, CombinationType.ULS, LoadSituationType.WUPL,
                (TypeOfLoadCase.SW, Multiply.zero), (TypeOfLoadCase.DLr, Multiply.zero), (TypeOfLoadCase.WUr, Multiply.Gamma)));
            result.CombinationsAccidental.Combinations.Add(Combination(3, CombinationType.ULS, LoadSituationType.Accidental,
                (TypeOfLoadCase.SW, Multiply.zero), (TypeOfLoadCase.DLr, Multiply.zero), (TypeOfLoadCase.SAd1, Multiply.zero)));
            return result;
        }

        /// <summary>
        /// GetModel's data for a new Czech tab opened from a 7.5 m same-span bay: InitializeViewModel's
        /// struts 1 to 4, roof angle and default combinations, the roof loads and limits the
        /// hand-over passes, and accidental snow ticked.
        /// </summary>
        private static EavesData ScreenData(CombinationsAndLoadCases combinations = null) => new EavesData
        {
            Version = 3,
            CountryCode = CountryCode.Cz,
            Centres = 1.5,
            BeamLength = 7.5,
            Struts = Struts.S0 | Struts.S1 | Struts.S2 | Struts.S3,
            RoofAngle = 0.2617993877991494,
            CladdingType = WallCladdingType.Sheeting,
            WallLoadingHeight = 1.0,
            DistanceToSideRails = 2.0,
            CladdingWeight = 150,
            WindPressure = 500,
            WindUplift = 700,
            VerticalDeflectionLimit = 200,
            VerticalDeflectionLimit2 = 250,
            RoofLoad = new LoadData { DeadLoad = 200, SupplementaryLoad = 100, SnowLoad = 800, WindPressure = 600, WindUplift = 200 },
            SnowData = new SnowLoad { IsSnowLoadAcc1 = true },
            IsSnowLoadAcc1 = true,
            SnowLoadAcc1 = 1200,
            SnowDriftsAcc1 = new SnowDrifts { Value = 1200, Length = 2 },
            CombinationsAndLoadCases = combinations ?? CombinationGenerator.InitCombinationsAndLoadCases(CountryCode.Cz, CombinationStructure.Roof),
            CalculationSettings = EavesCalculationSettings.Default,
        };

        [Fact]
        public void TheScreensCalculateChecksEveryProfileForEachStrutCountItOffers()
        {
            var profiles = ProfilesE.GetInstance(CountryCode.Cz);
            profiles.Clear();
            profiles.SetMaterial(3.5e8, 4.2e8);
            profiles["E200/2.0"] = Profile("E200/2.0", 1);
            profiles["E200/3.0"] = Profile("E200/3.0", 1.5);

            var results = (SameSpanResultsSleevedButt)new EavesCheckService().DoCheck(ScreenData(), null, ".", CancellationToken.None, null);

            // Struts 1 to 4, each over both profiles, in that order.
            Assert.Equal(8, results.ProfileResults.Count);
            Assert.Equal(Enumerable.Repeat(new[] { "E200/2.0", "E200/3.0" }, 4).SelectMany(p => p), results.ProfileResults.Select(r => r.Profile));
            Assert.All(results.ProfileResults, r => Assert.True(r.Check > 0));
            Assert.Equal(TalvedexSystem.Eaves, results.System);
        }

        [Fact]
        public void WithoutAStrutCountNoProfileIsChecked()
        {
            // The screen refuses to calculate such input (GetStrutCountError, SR_InvalidStrutCount):
            // beneath it the check would have no strut count to run.
            var data = ScreenData();
            data.Struts = Struts.Nil;

            var results = (SameSpanResultsSleevedButt)new EavesCheckService().DoCheck(data, null, ".", CancellationToken.None, null);

            Assert.Empty(results.ProfileResults);
        }

        [Fact]
        public void TheExportFilesEachCriticalPairUnderTheDesignSituationOfItsLoads()
        {
            var pairs = EavesController.GetCriticalCombinations(ScreenData(SameSpanCombinations()));

            Assert.Contains(pairs, p => p.Item1.LoadSituation == LoadSituationType.UDP && p.Item1.Category == CombinationCategory.BasicEqStrength);
            Assert.Contains(pairs, p => p.Item1.LoadSituation == LoadSituationType.WUPL && p.Item1.Category == CombinationCategory.BasicEqStrength);
            Assert.Contains(pairs, p => p.Item1.Category == CombinationCategory.AccidentalEqStrength);
            Assert.DoesNotContain(pairs, p => p.Item1.Category == CombinationCategory.FireResistanceEqStrength);

            // The screen's default combinations hold fire ones: those go to the fire rows.
            var fire = EavesController.GetCriticalCombinations(ScreenData()).Where(p => p.Item1.LoadSituation.IsFire()).ToList();
            Assert.NotEmpty(fire);
            Assert.All(fire, p => Assert.Equal(CombinationCategory.FireResistanceEqStrength, p.Item1.Category));
        }

        [Fact]
        public void TheBriefReportTakesTheProfileTheScreenHandsOnWithTheCombinationsThatGovernIt()
        {
            var profiles = ProfilesE.GetInstance(CountryCode.Cz);
            profiles.Clear();
            profiles.SetMaterial(3.5e8, 4.2e8);
            profiles["E200/2.0"] = Profile("E200/2.0", 1);
            profiles["E200/3.0"] = Profile("E200/3.0", 1.5);
            var data = ScreenData(SameSpanCombinations());
            var results = (SameSpanResultsSleevedButt)new EavesCheckService().DoCheck(data, null, ".", CancellationToken.None, null);

            // What the screen's CheckResults hands on to the report: the lightest passing profile,
            // else the closest to passing.
            var selected = results.ProfileResults.Where(r => r.Status).MinByOrDefault(r => r.UnitWeight) ?? results.ProfileResults.MinByOrDefault(r => r.Check);

            // BuildReport's chapters over that result (its pictures and converted value cells are WPF).
            var report = new EavesPurlinReport(Path.GetTempPath(), CultureInfo.InvariantCulture);
            var indexes = new List<int>();
            selected.AddCriticalCombinationsIndex(indexes);
            var criticals = EavesController.GetCriticalCombinations(data);
            var loadCases = data.CombinationsAndLoadCases.LoadCases.Select(l => l.TypeOfLoadCase).ToList();
            var html = new StringBuilder();
            report.WriteCombiDescriptionChapter(data.CountryCode, new Report { CriticalCombinationsIndex = indexes, CriticalCombinationsDouble = Report.GetExtremeCombinationCriticals(data.CombinationsAndLoadCases, criticals, indexes) },
                data.CombinationsAndLoadCases, loadCases, html, false);
            report.WriteReactionChapter(data.CountryCode, data.CombinationsAndLoadCases, criticals.Select(c => c.Item1).ToList(), loadCases,
                results.Reactions.ReactionsLoadCase, null, new Dictionary<int, string> { { 1, selected.Profile } }, html, false);

            string text = html.ToString();
            // The combinations that govern its snow download and its wind uplift; the accidental
            // snow one governs neither.
            Assert.Contains("1.35·SW + 1.35·DLr + 1.50·SN1", text);
            Assert.Contains("1.00·SW + 1.00·DLr + 1.50·WUr", text);
            Assert.DoesNotContain("·SAd1", text);
            Assert.Contains(selected.Profile, text);
        }
    }
}
