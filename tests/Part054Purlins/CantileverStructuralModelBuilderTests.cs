using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using GALVENO.Results;
using GALVENO.Services.Common;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054Purlins
{
    [Collection("ProfileCatalogues")]
    public class CantileverStructuralModelBuilderTests : IDisposable
    {
        private const string Profile = "Z200/2.0";
        private readonly string dir = Directory.CreateTempSubdirectory("cantilever").FullName;

        public CantileverStructuralModelBuilderTests()
        {
            var values = new double[69];
            values[(int)ProfileChar.Iy] = 4e-6;
            values[(int)ProfileChar.Iz] = 1e-7;
            values[(int)ProfileChar.A] = 8e-4;
            ProfilesZ.GetInstance(CountryCode.Cz)[Profile] = new ProfileChars { Name = Profile, Type = ProfileType.Z, Values = values };
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TheSupportMomentOfTheOverhangIsWL2Over2()
        {
            var data = new CantileverData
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
            var map = new Dictionary<int, TypeOfLoadCase>();

            var (param, spans) = new CantileverStructuralModelBuilder().Build(data, dir, new[] { ProfilesZ.GetInstance(CountryCode.Cz)[Profile] }, ref map);

            Assert.Equal((0, 1), (spans[0].femIndexStartLeft, spans[0].femIndexLastLeft));
            new FemService().Calculate(param);

            var members = param.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToList();
            var snow = param.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().GetElements()[map.Single(x => x.Value == TypeOfLoadCase.SN1).Key];
            IFemResultsProvider forces = param.ProjectResultManager.GetFirstSolverResultManager().GetResultProvider(param, TypeResults.EUTInternalForces);
            forces.ReadResultsFromSolver(new ResultsSettings { TypeResults = TypeResults.EUTInternalForces, ResultsSettingsGlobal = new ResultsSettingsGlobal() }, null);
            var combi = new CombiDescription();
            combi.CombiRule.Add(new CombiCoefficient(1f, 0, snow));
            forces.GetResultsVal(TypeResults.EUTInternalForces, members[0], new FEMIdent(true, forces.GetNumSection(members[0]) - 1), 0, ref combi, out float[] values);
            // The snow of the purlin's width, q = 1000 * 1.5, hogs the first support by q Lcant^2 / 2.
            double q = 1000 * 1.5;
            Assert.Equal(-q * 1.5 * 1.5 / 2, values[4], 0);
        }

        [Fact]
        public void TheButtJointedOverhangIsReinforcedWithTheProfileUnderCalculation()
        {
            ProfilesZ.GetInstance(CountryCode.Cz)["Z200/3.0"] = new ProfileChars { Name = "Z200/3.0", Type = ProfileType.Z, Values = new double[69] };
            var data = new CantileverData
            {
                CountryCode = CountryCode.Cz,
                PurlinSystem = TalvedexSystem.Butt,
                Profile = Profile,
                Lcant = 1.5,
                Lspan = 6,
                IsReinforcement = true,
                ReinforcementEndPosition = 0.5,
                CalculationSettings = new CantileverCalculationSettings(),
            };
            var map = new Dictionary<int, TypeOfLoadCase>();

            var (param, _) = new CantileverStructuralModelBuilder().Build(data, dir, new[] { ProfilesZ.GetInstance(CountryCode.Cz)["Z200/3.0"] }, ref map);

            var overhang = param.StructuralModel.ContainerStorage.GetContainer<IMember1D>().First().Elements1D[0];
            Assert.Equal("Z200/3.0 / Z200/3.0", overhang.CrossSectionBegin.Name);
        }
    }
}
