using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CI.StructModel.Loading;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Profiles;
using ZalveVan.Tests.Part054SameSpan;
using Xunit;

namespace ZalveVan.Tests.Part054
{
    [Collection("ProfileCatalogues")]
    public class DefaultCombinationPurlinTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("defaultcombis").FullName;

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// The same-span screen's own default combinations (CZ roof, EN 1990 6.10a/6.10b) reach the
        /// purlin check: 300 Pa dead load, 1000 Pa snow, 400 Pa wind pressure, 600 Pa uplift.
        /// </summary>
        [Fact]
        public void TheScreensDefaultCombinationsGiveTheSameSpanDesignLoads()
        {
            SameSpanControllerTests.AddProfile();
            var data = SameSpanControllerTests.Data();
            data.CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Roof);

            var results = (SameSpanResultsSleevedButt)new SameSpanController(CancellationToken.None, null, "").Calculate(data);

            // 6.10b with snow leading: 0.85 * 1.35 * 300 + 1.5 * 1000 + 1.5 * 0.6 * 400 = 2205 Pa.
            var loading = Assert.Single(results.LoadingResults);
            Assert.Equal(0.8518518 * 1.35 * 300 + 1500 + 360, loading.UlsDownload, 2);
            // Uplift: 300 - 1.5 * 600 = -600 Pa; characteristic: 300 + 1000 + 0.6 * 400 = 1540 Pa.
            Assert.Equal(-600, loading.UlsUplift, 3);
            Assert.Equal(1540, loading.Sls, 3);

            // The checks add the profile's self weight (60 N/m) at the combination's SW factor:
            // 3307.5 + 1.15 * 60 N/m down, -900 + 1.0 * 60 N/m up.
            ProfilesZ.GetInstance(CountryCode.CZ).SetMaterial(3.5e8, 4.2e8);
            data.System = TalvedexSystem.Selsalix;
            var bending = (SameSpanResultsHebSelsalix)new SameSpanController(CancellationToken.None, null, "").Calculate(data);
            Assert.All(bending.ProfileResultsEnd.Concat(bending.ProfileResultsInner).Where(p => p.Profile == SameSpanControllerTests.Profile),
                p => Assert.Equal(840 / (3307.5 + 0.8518518 * 1.35 * 60), p.C1U / p.C1D, 4));
        }

        /// <summary>
        /// On the FEM path the same defaults give the dangerous combinations of the download and
        /// uplift situations, with each model load case's factor (6.10a: 1.35 dead load, 1.5 * 0.5 snow).
        /// </summary>
        [Fact]
        public void TheScreensDefaultCombinationsGiveTheDangerousCombinationsOfTheFemModel()
        {
            SameSpanControllerTests.AddProfile();
            var data = SameSpanControllerTests.Data();
            data.CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Roof);
            data.System = TalvedexSystem.Sleeved;
            data.ExtendedData = Enumerable.Range(0, 3).Select(i => new SameSpanDataExtended { Profile = SameSpanControllerTests.Profile, StrutsCount = 1 }).ToArray();
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var (param, spans, _) = new SameSpanStructuralModelBuilder().Build(data, dir, ref map);
            new FemService().Calculate(param);
            var results = new SameSpanFemResultsService();
            results.InitializeResults(param, data, spans);

            var dangerous = results.GetDangerousCombinationsNew(SameSpanController.GetCriticalCombinations(data), map);

            Assert.Contains(dangerous, d => d.Uls?.LoadSituation == LoadSituationType.WUPL);
            Assert.Contains(dangerous, d => d.Char?.LoadSituation == LoadSituationType.UDP);
            var cases = param.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().Select(lc => map[lc.Id]).ToList();
            var first = dangerous[0].Uls;
            Assert.Equal(LoadSituationType.UDP, first.LoadSituation);
            Assert.Equal(1.35f, first.Coeffs[cases.IndexOf(TypeOfLoadCase.DLr)], 5);
            Assert.Equal(0.75f, first.Coeffs[cases.IndexOf(TypeOfLoadCase.SN1)], 5);
        }
    }
}
