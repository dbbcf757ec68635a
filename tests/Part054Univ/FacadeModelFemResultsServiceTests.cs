using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using Xunit;

namespace ZalveVan.Tests.Part054Univ
{
    [Collection("ProfileCatalogues")]
    public class FacadeModelFemResultsServiceTests : IDisposable
    {
        private const string Profile = "C150/1.5";
        private readonly string dir = Directory.CreateTempSubdirectory("facadefem").FullName;
        private readonly ProfileChars profile;

        public FacadeModelFemResultsServiceTests()
        {
            var values = new double[69];
            values[(int)ProfileChar.Iy] = 3e-6;
            values[(int)ProfileChar.Iz] = 1e-7;
            values[(int)ProfileChar.A] = 5e-4;
            profile = new ProfileChars { Name = Profile, Type = ProfileType.C, Values = values };
            ProfilesC.GetInstance(CountryCode.Cz)[Profile] = profile;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LoadCaseReactionsCarryTheWholeWindAndSelfWeight()
        {
            var data = new FacadeData
            {
                CountryCode = CountryCode.Cz,
                StaticScheme = StaticScheme.OneBeam,
                BayLength = 6,
                LoadWidth = 1.5,
                WindPressure = 400,
                WindUplift = 600,
                CalculationSettings = new CalculationSettingsUniversalModel(),
            };
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var param = new FacadeModelStructuralModelBuilder().Build(data, dir, new List<ProfileChars> { profile }, ref map);
            new FemService().Calculate(param);
            var service = new FacadeModelFemResultsService();
            service.InitializeResults(param, data);

            var reactions = service.GetLoadCaseReactions(map).ToDictionary(r => r.TypeOfLoadCase, r => r.NodeReaction3D);
            // Wind is read as Rz and the weight as Rx: q b L for the wind, rho g A L for the steel.
            Assert.Equal(400 * 1.5 * 6, reactions[TypeOfLoadCase.WPw].Sum(r => r.Rz), 2);
            Assert.Equal(-600 * 1.5 * 6, reactions[TypeOfLoadCase.WUw].Sum(r => r.Rz), 2);
            Assert.Equal(7850 * 9.81 * 5e-4 * 6, reactions[TypeOfLoadCase.SW].Sum(r => r.Rx), 2);
            Assert.All(reactions[TypeOfLoadCase.WPw], r => Assert.Equal(0, r.Rx));
        }

        [Fact]
        public void TwoBaysCarryTheWindAsAContinuousBeam()
        {
            var data = new FacadeData
            {
                CountryCode = CountryCode.Cz,
                StaticScheme = StaticScheme.TwoBeams,
                BayLength = 4,
                LoadWidth = 1,
                WindPressure = 1000,
                CalculationSettings = new CalculationSettingsUniversalModel(),
            };
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var profiles = new List<ProfileChars> { profile };
            var param = new FacadeModelStructuralModelBuilder().Build(data, dir, profiles, ref map);
            new FemService().Calculate(param);
            var service = new FacadeModelFemResultsService();
            service.InitializeResults(param, data);

            // Two equal spans under q = 1000 N/m: 3/8 q L at the ends, 10/8 q L in the middle, and
            // q L^2 / 8 hogging over the middle support, 9/128 q L^2 sagging in the spans.
            var reactions = service.GetLoadCaseReactions(map).Single(r => r.TypeOfLoadCase == TypeOfLoadCase.WPw).NodeReaction3D;
            Assert.Equal(new[] { 1500.0, 5000.0, 1500.0 }, reactions.Select(r => Math.Round(r.Rz, 2)));
            var beams = new List<BeamResults>();
            var extremes = new List<BeamResults>();
            service.GetResults(data, profiles, ref beams, ref extremes, map);
            var wind = beams.Single().LoadCaseCombiResults.Single(r => r.TypeOfLoadCase == TypeOfLoadCase.WPw).Results;
            Assert.All(wind.Where(s => Math.Abs(s.SectionId - 4) < 1e-9), s => Assert.Equal(-2000, s.My, 1));
            Assert.Equal(9.0 / 128 * 16000, wind.Max(s => s.My), 0);
        }
    }
}
