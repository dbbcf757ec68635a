using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.StructModel.Loading;
using GALVENO.Results;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054Purlins
{
    [Collection("ProfileCatalogues")]
    public class CantileverFemResultsServiceTests : IDisposable
    {
        private const string Profile = "Z200/2.0";
        private readonly string dir = Directory.CreateTempSubdirectory("cantileverfem").FullName;
        private Dictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
        private GALVENO.Services.Common.IServiceInputParam param;
        private CantileverData data;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private CantileverFemResultsService Service()
        {
            var values = new double[69];
            values[(int)ProfileChar.Iy] = 4e-6;
            values[(int)ProfileChar.Iz] = 1e-7;
            values[(int)ProfileChar.A] = 8e-4;
            ProfilesZ.GetInstance(CountryCode.Cz)[Profile] = new ProfileChars { Name = Profile, Type = ProfileType.Z, Values = values };
            data = new CantileverData
            {
                CountryCode = CountryCode.Cz,
                PurlinSystem = TalvedexSystem.Butt,
                Profile = Profile,
                Lcant = 1.5,
                Lspan = 6,
                Centres = 1.5,
                SnowLoad = 1000,
                CalculationSettings = new CantileverCalculationSettings(),
            };
            (param, _) = new CantileverStructuralModelBuilder().Build(data, dir, new[] { ProfilesZ.GetInstance(CountryCode.Cz)[Profile] }, ref map);
            new FemService().Calculate(param);
            var service = new CantileverFemResultsService();
            var bays = new List<VariableSpan> { new VariableSpanFirst { Length = 1.5, Profile = Profile }, new VariableSpanLast { Length = 6, Profile = Profile, Index = 1 } };
            service.InitializeResults(param, data, bays, null, map);
            return service;
        }

        [Fact]
        public void TheOverhangHogsItsSupportAndLoadsItWithTheSpansShare()
        {
            var service = Service();
            var snow = param.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().GetElements()[map.Single(x => x.Value == TypeOfLoadCase.SN1).Key];
            var combi = new CombiDescription();
            combi.CombiRule.Add(new CombiCoefficient(1f, 0, snow));
            var combination = new DangerousCombinationUlsSls { Uls = new DangerousCombination { CombiDescr = combi } };

            var results = (CantileverFemResultsService.MemberResults)service.GetResults(combination, 0, 1);

            // q = 1000 * 1.5 N/m: the overhang of 1.5 m hogs its support by q Lc^2 / 2, and the support
            // carries the overhang and half the 6 m span, plus the overhang moment over the span.
            double q = 1000 * 1.5;
            Assert.Equal(-q * 1.5 * 1.5 / 2, results.Supports[0].LeftForces[4], 0);
            var snowReactions = service.GetReaction(map).Single(x => x.TypeOfLoadCase == TypeOfLoadCase.SN1);
            Assert.Equal(q * 1.5 + q * 6 / 2 + q * 1.5 * 1.5 / (2 * 6), snowReactions.NodeReaction3D.Max(x => Math.Abs(x.Rz)), 0);
        }

        [Fact]
        public void TheCountrysRoofCombinationsAreBuiltOnceAndCachedResultsAreKeptPerProfile()
        {
            var service = Service();
            // The combinations follow the model's country: the default roof rules (EN).
            data.CountryCode = CountryCode.EN;

            var combinations = service.GetDangerousCombinations();

            Assert.NotEmpty(combinations);
            Assert.Same(combinations, service.GetDangerousCombinations());
            var uls = combinations.Where(x => x.Uls != null).Select(x => (DangerousCombination)x.Uls).GroupBy(x => x.Id).Select(x => x.First()).ToList();
            service.CacheResults(Profile, 0, 1, uls, new List<DangerousCombination>());
            Assert.NotNull(service.GetBaysForces(Profile, uls[0].Id));
            Assert.Null(service.GetBaysForces("Z300/3.0", uls[0].Id));
        }
    }
}
