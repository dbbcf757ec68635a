using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using PurlinChecks;
using Xunit;

namespace ZalveVan.Tests.Part054SameSpan
{
    /// <summary>
    /// The FEM results of the same-span model as the XLS export writes them (its workbook code
    /// shows errors in a WPF message box, so the export itself does not run here).
    /// </summary>
    [Collection("ProfileCatalogues")]
    public class SameSpanFemResultsTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("samespanfem").FullName;

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void EachBayGivesTheFieldMomentAndDeflectionThatTheExportWrites()
        {
            SameSpanControllerTests.AddProfile();
            var data = SameSpanControllerTests.Data();
            data.ExtendedData = Enumerable.Range(0, 3).Select(i => new SameSpanDataExtended { Profile = SameSpanControllerTests.Profile, StrutsCount = 1 }).ToArray();
            var criticals = SameSpanController.GetCriticalCombinations(data);
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var (param, spans, _) = new SameSpanStructuralModelBuilder().Build(data, dir, ref map);
            new FemService().Calculate(param);
            var results = new SameSpanFemResultsService();
            results.InitializeResults(param, data, spans);

            var dangerous = results.GetDangerousCombinationsNew(criticals, map);

            // Butt joints take no moment, so each bay is a simple 6 m span:
            // ULS q = (1.35 * 300 + 1.5 * 1000) * 1.5 N/m, M = q L^2 / 8 (export row 69 / 1000);
            // SLS q = 1300 * 1.5 N/m, w = 5 q L^4 / (384 E I) (export row 80).
            var uls = (SameSpanFemResultsService.SpanResults)results.GetResults(dangerous[0]);
            Assert.Equal(2857.5 * 36 / 8, uls.Bays[0].Forces[1].Values[4], 0.001 * 12859);
            var sls = dangerous.Single(d => d.Uls == null);
            Assert.Equal(5 * 1950 * Math.Pow(6, 4) / (384 * 2.1e11 * 5.5e-6), -SameSpanController.GetCheckDeflection(sls, results, 0), 1e-5);
        }


        /// <summary>
        /// The export's ULS blocks (SameSpanXlsExporter.ExportSigma; its error branch opens a WPF
        /// message box, so it does not run here) take the ULS criticals of the download and uplift
        /// situations under 6.10a/6.10b (the combination builder's first and second formula) and write,
        /// for each, the span results of its dangerous FEM combination: the screen's default roof
        /// combinations give both situations, each with its FEM combination.
        /// </summary>
        [Fact]
        public void TheExportsUlsBlocksFindTheDownloadAndUpliftCombinationsOfTheScreensDefaults()
        {
            SameSpanControllerTests.AddProfile();
            var data = SameSpanControllerTests.Data();
            data.CombinationsAndLoadCases = Pelvilor.CalcController.Combinations.CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Roof);
            data.ExtendedData = Enumerable.Range(0, 3).Select(i => new SameSpanDataExtended { Profile = SameSpanControllerTests.Profile, StrutsCount = 1 }).ToArray();
            var criticals = SameSpanController.GetCriticalCombinations(data);
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var (param, spans, _) = new SameSpanStructuralModelBuilder().Build(data, dir, ref map);
            new FemService().Calculate(param);
            var results = new SameSpanFemResultsService();
            results.InitializeResults(param, data, spans);
            var dangerous = results.GetDangerousCombinationsNew(criticals, map);

            var uls = criticals.Where(c => c.CombinationType == CombinationType.ULS && (c.LoadSituation == LoadSituationType.UDP || c.LoadSituation == LoadSituationType.WUPL)
                && (c.CombinationFormula == CombinationFormula.FormulaOneULS || c.CombinationFormula == CombinationFormula.FormulaTwoULS)).ToList();
            Assert.Contains(uls, c => c.LoadSituation == LoadSituationType.UDP);
            Assert.Contains(uls, c => c.LoadSituation == LoadSituationType.WUPL);
            Assert.All(uls, c => Assert.NotNull(results.GetResults(dangerous.First(d => d.IndexOfCombinationCriticalUls == c.Index))));
        }

        /// <summary>
        /// The extended input's sleeved line (as CreateResults builds it): each sleeve joins two bays
        /// with the spring the hinge table gives for the profile's depth (ProfileCalculator, the 202 mm
        /// row), so the support under it takes nearly the two-span continuous beam's q L^2 / 8:
        /// M = q L^2 / 8 * (2 L / 3 E I) / (2 L / 3 E I + 1 / k).
        /// </summary>
        [Fact]
        public void TheSleevesCarryTheSupportMomentOfTheirSpring()
        {
            SameSpanControllerTests.AddProfile();
            var profile = ProfilesZ.GetInstance(CountryCode.CZ)[SameSpanControllerTests.Profile];
            profile.Values[(int)ProfileChar.St] = 0.202;
            profile.Values[(int)ProfileChar.Hp] = 0.06;
            var data = SameSpanControllerTests.Data();
            data.System = TalvedexSystem.Sleeved;
            data.ExtendedData = Enumerable.Range(0, 3).Select(i => new SameSpanDataExtended { Profile = SameSpanControllerTests.Profile, StrutsCount = 1 }).ToArray();
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var (param, spans, stiffnesses) = new SameSpanStructuralModelBuilder().Build(data, dir, ref map);
            new FemService().Calculate(param);
            var results = new SameSpanFemResultsService();
            results.InitializeResults(param, data, spans);
            var uls = (SameSpanFemResultsService.SpanResults)results.GetResults(results.GetDangerousCombinationsNew(SameSpanController.GetCriticalCombinations(data), map)[0]);

            double k = stiffnesses[0].Stiffness, flexibility = 2 * 6 / (3 * 2.1e11 * 5.5e-6);
            Assert.True(Math.Abs(k) > 1e6);
            Assert.Equal(-2857.5 * 36 / 8 * flexibility / (flexibility + 1 / k), uls.Bays[0].Forces[2].Values[4], 0.005 * 12859);
        }

        /// <summary>
        /// The butt-jointed checks' (CheckKeys) FEM branch (the extended same-span run hands it each dangerous combination
        /// of the model) takes the FEM forces for the situations the program's combinations carry:
        /// the download check under UDP, the uplift check under WUPL, the deflection under the SLS
        /// UDP. Fed the closed-form branch's partial-fixity forces, it gives that branch's checks.
        /// </summary>
        [Fact]
        public void TheZChecksFemBranchTakesTheForcesOfTheDownAndUpliftCombinations()
        {
            SameSpanControllerTests.AddProfile();
            var data = SameSpanControllerTests.Data();
            data.ExtendedData = Enumerable.Range(0, 3).Select(i => new SameSpanDataExtended { Profile = SameSpanControllerTests.Profile, StrutsCount = 1 }).ToArray();
            var criticals = SameSpanController.GetCriticalCombinations(data);
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var (param, spans, _) = new SameSpanStructuralModelBuilder().Build(data, dir, ref map);
            new FemService().Calculate(param);
            var results = new SameSpanFemResultsService();
            results.InitializeResults(param, data, spans);
            var dangerous = results.GetDangerousCombinationsNew(criticals, map);
            var catalogue = ProfilesZ.GetInstance(CountryCode.CZ);
            catalogue.SetMaterial(3.5e8, 4.2e8);
            var profile = catalogue[SameSpanControllerTests.Profile];
            var calculator = new ProfileCheckCalculator3(catalogue.Fy, catalogue.E);
            var input = SameSpanController.GetInputParams(data, criticals);
            using var checks = new CheckKeys(data, data.CountryCode);
            var closedForm = checks.CalculateCombinations(calculator, input, null, null, null, profile, 1)[0];
            ProfileResult Fem(LoadSituationType situation, double q)
            {
                var combi = dangerous.Single(d => (d.Uls ?? d.Char).LoadSituation == situation && (d.Uls == null) == q.Equals(0));
                return checks.CalculateCombinations(calculator, input, null, null, new FemResultsForcesAndDeformations
                {
                    ListSectionForces = CheckKeys.CreateSimpleSupportForces(q, data.BayLength), LoadSituationTypeUls = combi.Uls?.LoadSituation,
                    LoadSituationTypeChar = combi.Char?.LoadSituation, Deflection = SameSpanController.GetCheckDeflection(combi, results, 0), Qdd = q, Qud = q, Combi = combi,
                }, profile, 1)[0];
            }

            var down = Fem(LoadSituationType.UDP, InputParamsFactory.GetQd(input, profile));
            Assert.InRange(down.C1D, 0.1, 1);
            Assert.Equal(closedForm.C1D, down.C1D, 9);
            var up = Fem(LoadSituationType.WUPL, InputParamsFactory.GetQu(input, profile));
            Assert.InRange(up.C1U, 0.1, 1);
            Assert.Equal(closedForm.C1U, up.C1U, 9);
            // The bay's FEM deflection under the SLS combination, 5 q L^4 / (384 E I) as above.
            Assert.Equal(5 * 1950 * Math.Pow(6, 4) / (384 * 2.1e11 * 5.5e-6), Fem(LoadSituationType.UDP, 0).DeflectionD, 1e-5);
        }
    }
}
