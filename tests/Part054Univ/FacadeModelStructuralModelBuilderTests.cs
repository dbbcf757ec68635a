using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using GALVENO.Services.Common;
using Pelvilor.CalcController.Universal;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using Xunit;

namespace ZalveVan.Tests.Part054Univ
{
    [Collection("ProfileCatalogues")]
    public class FacadeModelStructuralModelBuilderTests : IDisposable
    {
        private const string Profile = "C150/1.5";
        private const double Iy = 3e-6;
        private readonly string dir = Directory.CreateTempSubdirectory("facade").FullName;
        private readonly ProfileChars profile;

        public FacadeModelStructuralModelBuilderTests()
        {
            var values = new double[69];
            values[(int)ProfileChar.Iy] = Iy;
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
        public void TwoBaysGetThreeSupportsAndTheWindLinesTimesTheLoadWidth()
        {
            var data = new FacadeData
            {
                CountryCode = CountryCode.Cz,
                StaticScheme = StaticScheme.TwoBeams,
                BayLength = 6,
                LoadWidth = 1.5,
                WindPressure = 400,
                WindUplift = 600,
                CalculationSettings = new CalculationSettingsUniversalModel(),
            };
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var param = new FacadeModelStructuralModelBuilder().Build(data, dir, new List<ProfileChars> { profile }, ref map);

            var storage = param.StructuralModel.ContainerStorage;
            var member = storage.GetContainer<IMember1D>().Single();
            Assert.Equal(new[] { 6.0, 12.0 }, member.Elements1D.Select(e => Math.Round(e.LineSegment.EndPoint.Z, 6)));
            Assert.Equal(3, storage.GetContainer<IPointSupportNode>().Count());
            Assert.Equal(new[] { TypeOfLoadCase.SW, TypeOfLoadCase.Dead, TypeOfLoadCase.WPw, TypeOfLoadCase.WUw, TypeOfLoadCase.LineLoad_Wind_pressure2, TypeOfLoadCase.LineLoad_Wind_suction2 }, map.Values);

            var loadCases = storage.GetContainer<ILoadCase>().GetElements();
            double Line(TypeOfLoadCase type) => loadCases[map.Single(m => m.Value == type).Key].LoadsOnLine.Single().Bimp.X;
            Assert.Equal(600, Line(TypeOfLoadCase.WPw), 6);
            Assert.Equal(-900, Line(TypeOfLoadCase.WUw), 6);
        }
    }
}
