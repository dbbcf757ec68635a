using System;
using System.IO;
using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054Cantilever
{
    [Collection("ProfileCatalogues")]
    public class CantileverControllerTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("cantilevercheck").FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static Combination Combination(int id, CombinationType type, LoadSituationType situation, params (TypeOfLoadCase, Multiply)[] cases)
        {
            return new Combination { Id = id, Index = id, CombinationType = type, LoadSituation = situation, LoadCases = cases.Select(c => new LoadCaseInCombination(c.Item1, c.Item2)).ToList() };
        }

        private static CantileverData Data()
        {
            var combinations = new CombinationsAndLoadCases();
            foreach (var type in new[] { TypeOfLoadCase.SW, TypeOfLoadCase.DLr, TypeOfLoadCase.SN1, TypeOfLoadCase.WUr })
                combinations.LoadCases.Add(new LoadCase(type.ToString(), type, CombinationStructure.Roof, type <= TypeOfLoadCase.DLr ? 1.35f : 1.5f, 0.85f, 0.6f, 0.5f, 0f));
            combinations.CombinationsULS.Combinations.Add(Combination(1, CombinationType.ULS, LoadSituationType.UDP,
                (TypeOfLoadCase.SW, Multiply.Gamma), (TypeOfLoadCase.DLr, Multiply.Gamma), (TypeOfLoadCase.SN1, Multiply.Gamma)));
            combinations.CombinationsULS.Combinations.Add(Combination(2, CombinationType.ULS, LoadSituationType.WUPL,
                (TypeOfLoadCase.SW, Multiply.zero), (TypeOfLoadCase.DLr, Multiply.zero), (TypeOfLoadCase.WUr, Multiply.Gamma)));
            combinations.CombinationsSLS.Combinations.Add(Combination(3, CombinationType.SLS, LoadSituationType.UDP,
                (TypeOfLoadCase.SW, Multiply.zero), (TypeOfLoadCase.DLr, Multiply.zero), (TypeOfLoadCase.SN1, Multiply.zero)));
            return new CantileverData
            {
                CountryCode = CountryCode.Cz,
                PurlinSystem = TalvedexSystem.Sleeved,
                Profile = "Z200/2.0",
                ReferenceHeight = "Z200",
                Lcant = 1.5,
                Lspan = 6,
                BaysCount = 4,
                Centres = 1.5,
                DeadLoad = 300,
                SnowLoad = 800,
                WindUplift = 600,
                CantDeflectionLimit = 150,
                SpanDeflectionLimit = 200,
                CalculationSettings = new CantileverCalculationSettings { SlendernessLimLowerSleeved = 24.28, SlendernessLimUpperButt = 50, NearSupportPosition = 0.05 },
                CombinationsAndLoadCases = combinations,
            };
        }

        [Fact]
        public void WithoutTheCantileverModelBuilderTheCalculationIsRefused()
        {
            using (var controller = new CantileverController(CancellationToken.None, null, dir))
            {
                controller.SetServices(new SameSpanStructuralModelBuilder(), new FemService(), new CantileverFemResultsService(), null);
                Assert.Equal("Invalid Structural Builder", Assert.Throws<Exception>(() => controller.Calculate(Data())).Message);
                Assert.Throws<ArgumentNullException>(() => controller.Calculate(new EavesData()));
            }
        }

        [Fact]
        public void EachProfileOfTheReferenceHeightGetsTheCantileverAndBothSpansChecked()
        {
            var profiles = ProfilesZ.GetInstance(CountryCode.Cz);
            profiles.Clear();
            profiles.SetMaterial(3.5e8, 4.2e8);
            profiles["Z200/2.0"] = EavesControllerTests.Profile("Z200/2.0", 1);
            profiles["Z200/3.0"] = EavesControllerTests.Profile("Z200/3.0", 1.5);
            profiles["Z250/2.0"] = EavesControllerTests.Profile("Z250/2.0", 2);

            using (var controller = new CantileverController(CancellationToken.None, null, dir))
            {
                controller.SetServices(new CantileverStructuralModelBuilder(), new FemService(), new CantileverFemResultsService(), null);
                var results = (CantileverResults)controller.Calculate(Data());

                // Z250/2.0 is not of the reference height; each Z200 profile gets the cantilever and both spans.
                Assert.Equal(new[] { 0, 1 }, results.BeamResults.Select(b => b.ModelId));
                Assert.All(results.BeamResults, b => Assert.Equal(new[] { "End span", "First internal span", "Second internal span" }, b.Bays.Select(r => r.Name)));
                var thin = results.BeamResults[0].Bays;
                var thick = results.BeamResults[1].Bays;
                Assert.All(thin, r => Assert.InRange(r.Check, 1e-3, 10));
                // The first internal span is of the profile under calculation (each profile's purlin is
                // its own line of the model); the second keeps the data's profile.
                Assert.True(thick[1].Check < thin[1].Check);
                // The overhang's deflection limit is twice its length over its limit ratio: 2 x 1.5 / 150.
                Assert.Equal(0.02, thin[0].LimitDeflectionD, 9);
                Assert.Equal(2, results.Reactions.ModelSWReaction3D.Count);
                Assert.Equal(new[] { "Z200/2.0", "Z200/3.0" }, results.FemResults.Keys.OrderBy(k => k));
                // Each span's forces are read again under the combination that governs its download.
                Assert.All(thin, r => Assert.NotNull(r.CombinationCriticalDownLoad));
                Assert.All(results.BeamResults[0].Forces, f => Assert.NotEmpty(f.ForcesDownload));
            }
        }
    }
}
