using System;
using System.IO;
using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.Purlins.ViewModels.Common;
using Xunit;
using ZalveVan.Tests.Part054Cantilever;

namespace ZalveVan.Tests.Part058
{
    /// <summary>
    /// The computing under the cantilever screen (CantileverViewModel holds WPF types, so it is
    /// followed in the code): the data its GetModel builds after InitializeViewModel, run as its
    /// Calculate runs it (BeginCalculate: CantileverController with the cantilever model builder,
    /// the FEM service and the cantilever FEM results).
    /// </summary>
    [Collection("ProfileCatalogues")]
    public class CantileverScreenCalculationTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("cantileverscreen").FullName;

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void TheScreensDefaultInputIsCheckedForEveryProfileOfItsReferenceHeight()
        {
            var country = CountryCode.Cz;
            var profiles = ProfilesZ.GetInstance(country);
            profiles.Clear();
            profiles.SetMaterial(3.5e8, 4.2e8);
            profiles["Z22025"] = EavesControllerTests.Profile("Z22025", 1);
            profiles["Z22030"] = EavesControllerTests.Profile("Z22030", 1.5);
            // The butt-jointed check refuses a span over a radius of gyration outside its slenderness limits.
            foreach (var profile in profiles.Values)
                profile.Values[(int)ProfileChar.Rgz] = 2;
            // InitializeViewModel's values: butt joints, Z22025 (reference height Z22), a 6 m span with a 1.5 m
            // cantilever, the country's limits, loads and roof combinations.
            var data = new CantileverData
            {
                CountryCode = country, PurlinSystem = TalvedexSystem.Butt, Profile = "Z22025", ReferenceHeight = "Z22",
                Lspan = 6, Lcant = 1.5, Centres = 1, Slope = Math.PI * 15 / 180, ReinforcementEndPosition = 1,
                SpanDeflectionLimit = InitializeHelper.DefaultDeflectionLimit(country), SpanDeflectionLimit2 = InitializeHelper.DefaultDeflectionLimit2(country),
                CantDeflectionLimit = InitializeHelper.DefaultDeflectionLimit(country), CantDeflectionLimit2 = InitializeHelper.DefaultDeflectionLimit2(country),
                DeadLoad = 270, ImposedLoad = 750, SupplementaryLoad = 100, SnowLoad = 600, WindPressure = 600, WindUplift = 200,
                SnowData = new SnowLoad(),
                CalculationSettings = CantileverCalculationSettings.DefaultCantilever(country),
                CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(country, CombinationStructure.Roof),
            };

            using var controller = new CantileverController(CancellationToken.None, null, dir);
            controller.SetServices(new CantileverStructuralModelBuilder(), new FemService(), new CantileverFemResultsService(), null);
            var results = (CantileverResults)controller.Calculate(data);

            Assert.Equal(new[] { 0, 1 }, results.BeamResults.Select(b => b.ModelId));
            Assert.All(results.BeamResults, b => Assert.Equal(new[] { "End span", "First internal span" }, b.Bays.Select(r => r.Name)));
            // The default combinations load every bay, and no bay fails its checks (a refused section shows 10).
            Assert.All(results.BeamResults.SelectMany(b => b.Bays), r => Assert.InRange(r.Check, 0.01, 1));
            Assert.True(results.BeamResults[1].Bays[1].Check < results.BeamResults[0].Bays[1].Check);
            // The overhang's deflection limit: twice its length over the country's limit ratio, 2 x 1.5 / 200.
            Assert.Equal(0.015, results.BeamResults[0].Bays[0].LimitDeflectionD, 9);
        }
    }
}
