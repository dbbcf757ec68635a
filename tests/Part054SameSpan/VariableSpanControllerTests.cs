using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;
using System.Threading;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054SameSpan
{
    [Collection("ProfileCatalogues")]
    public class VariableSpanControllerTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("variablespan").FullName;

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// Three 6 m spans of the same-span test's profile under its loads and combinations.
        /// </summary>
        private static VariableSpanData Data()
        {
            SameSpanControllerTests.AddProfile();
            var profile = SameSpanControllerTests.Profile;
            return new VariableSpanData
            {
                CountryCode = CountryCode.CZ, LoadWidth = 1.5, DeadLoad = 300, SnowLoad = 1000, WindUplift = 600, NumberOfBays = 3,
                LoadSituation = LoadSituationType.UDP, NeglectSelfWeight = true, DeflectionLimit = 200, DeflectionLimit2 = 150,
                CombinationsAndLoadCases = SameSpanControllerTests.Data().CombinationsAndLoadCases,
                Bays = new List<VariableSpan> { new VariableSpanFirst { Length = 6, Profile = profile }, new VariableSpan { Length = 6, Profile = profile }, new VariableSpanLast { Length = 6, Profile = profile } },
            };
        }

        /// <summary>
        /// The variable-span calculation as its screen runs it: model, FEM, results service and
        /// the section checks of each bay.
        /// </summary>
        [Fact]
        public void ThreeEqualSpansAreCheckedUnderTheUlsLoadOfAContinuousBeam()
        {
            var data = Data();
            // Sleeved purlins: 0.6 m overlaps over the inner supports.
            data.Bays[0].OverlapEnd = data.Bays[1].OverlapBeg = data.Bays[1].OverlapEnd = data.Bays[2].OverlapBeg = 0.6;
            ProfilesZ.GetInstance(CountryCode.CZ).SetMaterial(3.5e8, 4.2e8);
            var controller = new VariableSpanController(CancellationToken.None, null, dir);
            controller.SetServices(new VariableSpanStructuralModelBuilder(), new FemService(), new VariableSpanFemResultsService(), new VariableSpanCheckService());

            var results = (CheckResults)controller.Calculate(data);

            // The ULS combination and the SLS one each keep their own pair, and each is checked
            // over the two bays that have a bay after them.
            Assert.Equal(2, results.CombiResults.Count);
            var uls = results.CombiResults[0];
            Assert.Equal(new[] { 1.35f, 1.5f }, uls.Combination.Uls.Coeffs.Where(c => c != 0));
            Assert.Equal(2, uls.BaysResults.Count);
            var bay = uls.BaysResults[0];
            Assert.True(bay.LeftLap.InternalForces[0] < 0 && bay.Span.InternalForces[0] > 0);
            // Bending governs over the support: |M| / Mc with Mc = 17000 N m.
            Assert.Equal(-bay.LeftLap.InternalForces[0] / 17000.0, bay.LeftLap.RatioUls, 5);
        }

        /// <summary>
        /// The screen's default roof combinations reach the bays under the data model's load cases:
        /// doubling the dead load and snow adds, at the support, the 6.10b share with snow leading
        /// (0.85 * 1.35 * 300 + 1.5 * 1000) in the ULS combination against 300 + 1000 in the
        /// characteristic one.
        /// </summary>
        [Fact]
        public void TheScreensDefaultCombinationsLoadTheBaysWithTheDesignDeadLoadAndSnow()
        {
            var data = Data();
            data.CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Roof);
            (double Uls, double Sls) SupportMoments()
            {
                var controller = new VariableSpanController(CancellationToken.None, null, dir);
                controller.SetServices(new VariableSpanStructuralModelBuilder(), new FemService(), new VariableSpanFemResultsService(), new VariableSpanCheckService());
                var results = (CheckResults)controller.Calculate(data);
                return (results.CombiResults[0].BaysResults[0].LeftLap.InternalForces[0], results.CombiResults[1].BaysResults[0].LeftLap.InternalForces[0]);
            }

            var single = SupportMoments();
            data.DeadLoad *= 2;
            data.SnowLoad *= 2;
            var twice = SupportMoments();

            Assert.True(twice.Uls < single.Uls);
            Assert.Equal((0.8518518 * 1.35 * 300 + 1500) / 1300, (twice.Uls - single.Uls) / (twice.Sls - single.Sls), 4);
        }

        private CheckResults Calculate(VariableSpanData data)
        {
            ProfilesZ.GetInstance(CountryCode.CZ).SetMaterial(3.5e8, 4.2e8);
            var controller = new VariableSpanController(CancellationToken.None, null, dir);
            controller.SetServices(new VariableSpanStructuralModelBuilder(), new FemService(), new VariableSpanFemResultsService(), new VariableSpanCheckService());
            return (CheckResults)controller.Calculate(data);
        }

        /// <summary>
        /// The screen starts with standard overlaps (its default OverlapsType) and puts them on its
        /// bays before it calculates (ProcessOverlaps, UpdateOverlaps): 6 m spans lap over their
        /// inner supports, and the lap sections are checked with them (a 0 lap divides the lap
        /// moment by 0).
        /// </summary>
        [Fact]
        public void TheScreensStandardOverlapsGiveTheLapsTheirChecks()
        {
            var data = Data();
            Assert.Equal(OverlapsType.Standard, data.OverlapsType);
            var overlaps = VariableSpanDataTools.GetStandardOverlaps(data);
            for (int i = 0; i < overlaps.Count; i++)
            {
                data.Bays[i].OverlapBeg = overlaps[i].OverlapBeg;
                data.Bays[i].OverlapEnd = overlaps[i].OverlapEnd;
            }
            Assert.True(data.Bays[0].OverlapEnd > 0 && data.Bays[1].OverlapBeg > 0);

            var bay = Calculate(data).CombiResults[0].BaysResults[0];

            Assert.All(new[] { bay.LeftLap, bay.Span, bay.RightLap, bay.Support }, s => Assert.InRange(s.RatioUls, 0.01, 10));
        }

        /// <summary>
        /// Under the characteristic combination each bay gets its largest deflection (mm) and its
        /// ratio to L / 200: the end span of three equal continuous spans (no laps) sags
        /// 0.006884 q L^4 / E I, q = 1300 Pa * 1.5 m and the model's self weight (A * 7850 kg/m3 * g).
        /// </summary>
        [Fact]
        public void TheCharacteristicCombinationGivesEachBayItsDeflectionAndItsRatioToTheLimit()
        {
            var data = Data();
            data.OverlapsType = OverlapsType.UserInput;
            // The self weight comes in through its own load case, taken as the dead load is.
            data.CombinationsAndLoadCases.LoadCases.Add(new LoadCase("SW", TypeOfLoadCase.SW, CombinationStructure.Roof, 1.35f, 0.85f, 1, 1, 1));
            data.CombinationsAndLoadCases.CombinationsSLS.Combinations[0].LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.SW, Multiply.zero));

            var results = Calculate(data).CombiResults;

            // The ULS combination's bays carry no SLS values; the characteristic one's do.
            Assert.All(results[0].BaysResults, b => Assert.Equal(0, b.RatioSls));
            var sls = results[1].BaysResults[0];
            double w = 0.006884 * (1950 + 7850 * 9.81 * 7.6e-4) * Math.Pow(6, 4) / (2.1e11 * 5.5e-6);
            Assert.Equal(w * 1000, Math.Abs(sls.Deflection), 0.01 * w * 1000);
            Assert.Equal(w / (6.0 / 200), sls.RatioSls, 2);
        }

        /// <summary>
        /// A bay's loadings carry the wind (the roof's and the bay's own, as the model builder puts
        /// them on the bay) and the accidental snow, as the whole roof's do.
        /// </summary>
        [Fact]
        public void TheLoadingsOfOneBayCarryTheWindAndTheAccidentalSnow()
        {
            var data = Data();
            data.WindPressure = 400;
            data.Bays[1].WindUplift = 200;
            data.IsSnowLoadAcc_1 = true;
            data.SnowLoadAcc1 = 2000;
            data.SnowDriftsLeft = new SnowDrifts();

            var loadings = VariableSpanController.GetLoadings(data, 1);

            Assert.Equal(400, loadings[TypeOfLoadCase.WPr]);
            Assert.Equal(-800, loadings[TypeOfLoadCase.WUr]);
            Assert.Equal(2000, loadings[TypeOfLoadCase.SAd1]);
        }

        /// <summary>
        /// A left drift falls from 2000 Pa at the eaves to the plain 1000 Pa at 4 m: the second bay
        /// starts 2 m in, after a 2 m first bay, and so carries the drift's value there.
        /// </summary>
        [Fact]
        public void ABaysDriftSnowIsTakenWhereItStartsAfterTheBaysBeforeIt()
        {
            var data = Data();
            data.Bays[0].Length = 2;
            data.IsSnowDriftsLeft = true;
            data.SnowDriftsLeft = new SnowDrifts { Value = 2000, Length = 4 };

            Assert.Equal(1500, VariableSpanController.GetLoadings(data, 1)[TypeOfLoadCase.SN1], 6);
        }

        [Fact]
        public void TheEndSupportOfThreeEqualSpansCarriesFourTenthsOfTheSpanLoad()
        {
            var data = Data();
            // A plain continuous beam: no laps over the inner supports.
            data.OverlapsType = OverlapsType.UserInput;
            var criticals = VariableSpanController.GetCriticalCombinations(data);
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var param = new VariableSpanStructuralModelBuilder().Build(data, dir, out IDictionary<IElement1D, ICrossSection> stiffnesses, ref map);
            new FemService().Calculate(param, stiffnesses, 40);
            var service = new VariableSpanFemResultsService();
            service.InitializeResults(param, data, criticals, map, true);

            // 0.4 q L of a three-span continuous beam, q = (1.35 * 300 + 1.5 * 1000) * 1.5 N/m.
            var supports = ((VariableSpanFemResultsService.ResultsContainer)service.GetResults(service.GetDangerousCombinations()[0])).Supports;
            Assert.Equal(0.4 * 2857.5 * 6, supports[0].Reactions[2], 0.005 * 6858);
        }

        /// <summary>
        /// The section forces of a pair of bays end with the right bay's field: over three equal
        /// continuous spans that is the middle span's 0.025 q L^2, where the end span's field
        /// (the pair's second section) takes 0.08 q L^2.
        /// </summary>
        [Fact]
        public void ThePairsLastSectionIsTheRightBaysField()
        {
            var data = Data();
            data.OverlapsType = OverlapsType.UserInput;
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var param = new VariableSpanStructuralModelBuilder().Build(data, dir, out IDictionary<IElement1D, ICrossSection> stiffnesses, ref map);
            new FemService().Calculate(param, stiffnesses, 40);
            var service = new VariableSpanFemResultsService();
            service.InitializeResults(param, data, VariableSpanController.GetCriticalCombinations(data), map, true);

            var forces = VariableSpanController.BuildSectionForces(service.GetDangerousCombinations()[0], service, data, 0).forcesList;

            // q = (1.35 * 300 + 1.5 * 1000) * 1.5 N/m over 6 m spans.
            Assert.Equal(0.08 * 2857.5 * 36, forces[1].M, 0.01 * 8230);
            Assert.Equal(0.025 * 2857.5 * 36, forces[4].M, 0.01 * 2572);
        }
    }
}
