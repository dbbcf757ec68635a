using System.IO;
using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Xunit;
using ZalveVan.Tests.Part054SameSpan;

namespace ZalveVan.Tests.Part058
{
    /// <summary>
    /// The computing under the same-span screen (SameSpanViewModel holds WPF types, so it is followed
    /// in the code): the data its GetModel builds after InitializeViewModel, run as its CreateResults
    /// runs it (SameSpanController with the same-span model builder, the FEM service and its results).
    /// </summary>
    [Collection("ProfileCatalogues")]
    public class SameSpanScreenCalculationTests : System.IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("samespanscreen").FullName;

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// InitializeViewModel's values: butt joints, a 6 m span (SpanLength), purlins 1 m apart
        /// (OverlappingWidth), the country's loads (dead, supplementary, imposed as WpZone1-3, snow, wind
        /// pressure and uplift), the layout without struts and the country's roof combinations.
        /// </summary>
        private static SameSpanData Data(double bayLength)
        {
            var settings = SameSpanDataCalculationSettings.Default;
            settings.OverlapElongation = settings.SelsalixElongation;
            return new SameSpanData
            {
                CountryCode = CountryCode.CZ, System = TalvedexSystem.Butt, BayLength = bayLength, LoadWidth = 1,
                DeadLoad = 200, SupplementaryLoad = 100, ImposedLoad = 750, SnowLoad = 600, WindPressure = 600, WindUplift = 200,
                Struts = Struts.S0, PurlinStability = StabilityRestriction.None, CalculationSettings = settings,
                CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(CountryCode.CZ, CombinationStructure.Roof),
            };
        }

        private SameSpanResultsSleevedButt Calculate(SameSpanData data)
        {
            using var controller = new SameSpanController(CancellationToken.None, null, dir);
            controller.SetServices(new SameSpanStructuralModelBuilder(), new FemService(), new SameSpanFemResultsService(), null);
            return (SameSpanResultsSleevedButt)controller.Calculate(data);
        }

        [Fact]
        public void TheScreensDefaultInputIsCheckedAsButtJointedPurlins()
        {
            SameSpanControllerTests.AddSectionValues();

            var results = Calculate(Data(6));

            // 6.10b with snow leading: 1.15 * 300 + 1.5 * 600 + 1.5 * 0.6 * 600 Pa, and the
            // butt-jointed span's bending check of the 200 mm profile without struts.
            var loading = Assert.Single(results.LoadingResults);
            Assert.Equal(1.15 * 300 + 1.5 * 600 + 0.9 * 600, loading.UlsDownload, 3);
            var profile = Assert.Single(results.ProfileResults, p => p.Profile == SameSpanControllerTests.Profile);
            Assert.Equal(0, profile.StrutsCount);
            Assert.InRange(profile.C1D, 0.1, 1);
        }

        [Fact]
        public void BaysOverSixMetresTakeOnlyProfilesAtLeast125MillimetresDeep()
        {
            SameSpanControllerTests.AddSectionValues();
            var catalogue = ProfilesZ.GetInstance(CountryCode.CZ);
            var shallow = catalogue[SameSpanControllerTests.Profile].Clone();
            shallow.Name = "Z122/1.5";
            shallow.Values[(int)ProfileChar.St] = 0.122;
            catalogue[shallow.Name] = shallow;

            Assert.Contains(Calculate(Data(6)).ProfileResults, p => p.Profile == shallow.Name);
            var longBay = Calculate(Data(7.5)).ProfileResults;
            Assert.DoesNotContain(longBay, p => p.Profile == shallow.Name);
            Assert.Contains(longBay, p => p.Profile == SameSpanControllerTests.Profile);
            catalogue.Remove(shallow.Name);
        }
    }
}
