using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;
using Pelvilor.CalcController.Purlins;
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
        /// Three 6 m spans as the variable-span controller runs them: model, FEM, results service,
        /// then the section forces its checks take.
        /// </summary>
        [Fact]
        public void ThreeEqualSpansCarryTheUlsLoadAsAContinuousBeam()
        {
            SameSpanControllerTests.AddProfile();
            var profile = SameSpanControllerTests.Profile;
            var data = new VariableSpanData
            {
                CountryCode = CountryCode.CZ, LoadWidth = 1.5, DeadLoad = 300, SnowLoad = 1000, WindUplift = 600, NumberOfBays = 3,
                LoadSituation = LoadSituationType.UDP, NeglectSelfWeight = true, DeflectionLimit = 200, DeflectionLimit2 = 150,
                CombinationsAndLoadCases = SameSpanControllerTests.Data().CombinationsAndLoadCases,
                Bays = new List<VariableSpan> { new VariableSpanFirst { Length = 6, Profile = profile }, new VariableSpan { Length = 6, Profile = profile }, new VariableSpanLast { Length = 6, Profile = profile } },
            };
            var criticals = VariableSpanController.GetCriticalCombinations(data);
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var param = new VariableSpanStructuralModelBuilder().Build(data, dir, out IDictionary<IElement1D, ICrossSection> stiffnesses, ref map);
            new FemService().Calculate(param, stiffnesses, 40);
            var service = new VariableSpanFemResultsService();
            service.InitializeResults(param, data, criticals, map, true);

            // The ULS combination and the SLS one each keep their own pair.
            var combinations = service.GetDangerousCombinations();
            Assert.Equal(2, combinations.Count);
            var uls = combinations[0];
            Assert.Equal(new[] { 1.35f, 1.5f }, uls.Uls.Coeffs.Where(c => c != 0));
            // End support of a three-span continuous beam: 0.4 q L, q = (1.35 * 300 + 1.5 * 1000) * 1.5 N/m.
            var supports = ((VariableSpanFemResultsService.ResultsContainer)service.GetResults(uls)).Supports;
            Assert.Equal(0.4 * 2857.5 * 6, supports[0].Reactions[2], 0.005 * 6858);
            var (forces, _) = VariableSpanController.BuildSectionForces(uls, service, data, 0);
            Assert.True(forces[0].M < 0 && forces[1].M > 0);
        }
    }
}
