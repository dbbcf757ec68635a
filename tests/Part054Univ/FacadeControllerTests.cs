using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Universal;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using Xunit;

namespace ZalveVan.Tests.Part054Univ
{
    [Collection("ProfileCatalogues")]
    public class FacadeControllerTests : IDisposable
    {
        private const string Profile = "C200/2.0";
        private const string Small = "C150/2.0";
        private readonly string dir = Directory.CreateTempSubdirectory("facadectl").FullName;

        public FacadeControllerTests()
        {
            Add(Profile, 0.2);
            Add(Small, 0.15);
        }

        private static void Add(string name, double height)
        {
            var values = new double[69];
            values[(int)ProfileChar.Iy] = 5e-6;
            values[(int)ProfileChar.Iz] = 2e-7;
            values[(int)ProfileChar.A] = 7e-4;
            values[6] = height;
            values[11] = 0.002;
            ProfilesC.GetInstance(CountryCode.Cz)[name] = new ProfileChars { Name = name, Type = ProfileType.C, Values = values };
        }

        public void Dispose()
        {
            ProfilesC.GetInstance(CountryCode.Cz).Remove(Profile);
            ProfilesC.GetInstance(CountryCode.Cz).Remove(Small);
            Directory.Delete(dir, true);
        }

        private static FacadeData Data() => new FacadeData
        {
            CountryCode = CountryCode.Cz,
            StaticScheme = StaticScheme.OneBeam,
            BayLength = 6,
            LoadWidth = 1.5,
            WindPressure = 400,
            WindUplift = 600,
            Struts = Struts.S0,
            CalculationSettings = new CalculationSettingsUniversalModel(),
            ConnectionData = new List<ConnectionData>
            {
                new ConnectionData { Name = "J1", TypeOfConnection = TypeOfFacadeConnection.Bolts2 },
                new ConnectionData { Name = "J2", TypeOfConnection = TypeOfFacadeConnection.Bolts4 },
                new ConnectionData { Name = "J3", TypeOfConnection = TypeOfFacadeConnection.Bolts4 },
            },
            CombinationsAndLoadCases = Combinations(),
        };

        private static CombinationsAndLoadCases Combinations()
        {
            var result = new CombinationsAndLoadCases();
            result.LoadCases.Add(new LoadCase { TypeOfLoadCase = TypeOfLoadCase.SW, Gamma = 1.35f, CombinationStructure = CombinationStructure.Wall });
            result.LoadCases.Add(new LoadCase { TypeOfLoadCase = TypeOfLoadCase.WPw, Gamma = 1.5f, CombinationStructure = CombinationStructure.Wall });
            foreach (var (type, multiply) in new[] { (CombinationType.ULS, Multiply.Gamma), (CombinationType.SLS, Multiply.zero) })
            {
                var combination = new Combination { CombinationType = type, LoadSituation = LoadSituationType.WindOnlyPositive };
                combination.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.SW, multiply));
                combination.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.WPw, multiply));
                (type == CombinationType.ULS ? result.CombinationsULS : result.CombinationsSLS).Combinations.Add(combination);
            }
            return result;
        }

        [Fact]
        public void FacadeCalculationChecksEveryProfileAndItsConnections()
        {
            var data = Data();
            FacadeResults results;
            using (var controller = new FacadeController(CancellationToken.None, null, dir))
            {
                controller.SetServices(new FacadeModelStructuralModelBuilder(), new FemService(), new FacadeModelFemResultsService(), null);
                results = (FacadeResults)controller.Calculate(data);
            }

            var count = ProfilesC.GetInstance(CountryCode.Cz).Count + ProfilesCp.GetInstance(CountryCode.Cz).Count + ProfilesF.GetInstance(CountryCode.Cz).Count;
            Assert.Equal(count, results.ProfileResults.Count);
            var connections = results.ConnectionResults.Single(c => c.Profile == Profile && c.StrutsCount == 0).ConnectionResult;
            Assert.Equal(3, connections.Count);
            Assert.All(connections, c => Assert.Equal(16, c.BoltsDiameter));
            Assert.Equal(new[] { 2, 4, 4 }, connections.Select(c => c.NumberOfBolts));
            Assert.Equal(200, connections[0].SteelGrade);
            // M16 bolts: shear 480 * 157 / 1.25; bearing 2.5 kb fu d t / 1.25 with kb = 25 / 48.
            Assert.Equal(60288, connections[0].ShearResistance, 6);
            Assert.Equal(2.5 * 25 / 48 * 510 * 16 * 0.002 / 1.25, connections[0].BearingResistance, 9);
            Assert.All(connections, c => Assert.Equal(c.DesignForce / c.BearingResistance / 1000, c.UnityCheck, 12));
            // Below 172 mm the bolts are M12, whose shear resistance is 480 * 84.3 / 1.25.
            var small = results.ConnectionResults.Single(c => c.Profile == Small).ConnectionResult[0];
            Assert.Equal(12, small.BoltsDiameter);
            Assert.Equal(32371.2, small.ShearResistance, 6);
        }

        /// <summary>
        /// The wall screen's default combinations (UDP, WUPL, the wind-only SLS ones and fire) reach
        /// the checks: a 4.2 m member under 650 / -900 Pa over 1.5 m.
        /// </summary>
        [Fact]
        public void TheScreensDefaultCombinationsCheckTheProfiles()
        {
            const string name = "C200/2.0 facade";
            var profiles = ProfilesC.GetInstance(CountryCode.Cz);
            profiles.SetMaterial(3.5e8, 4.2e8);
            var profile = Part054Cantilever.EavesControllerTests.Profile(name, 1);
            profile.Type = ProfileType.C;
            profiles[name] = profile;
            var data = Data();
            (data.BayLength, data.WindPressure, data.WindUplift) = (4.2, 650, 900);
            data.CombinationsAndLoadCases = Pelvilor.CalcController.Combinations.CombinationGenerator.InitCombinationsAndLoadCases(CountryCode.Cz, CombinationStructure.Wall);
            FacadeResults results;
            using (var controller = new FacadeController(CancellationToken.None, null, dir))
            {
                results = (FacadeResults)controller.Calculate(data);
            }
            profiles.Remove(name);

            var result = results.ProfileResults.Single(r => r.Profile == name);
            // ULS: 1.5 x 900 Pa x 1.5 m of suction, M = q L^2 / 8 over the profile's moment resistance.
            Assert.Equal(1.5 * 1350 * 4.2 * 4.2 / 8 / 1.0e4, result.C1D, 2);
            Assert.Equal(result.C1D, result.C1U, 2);
            // SLS: the wind-only combinations bend the member across, 5 q L^4 / 384 E I each way.
            double deflection = 5 * Math.Pow(4.2, 4) / (384 * 2.1e11 * 4.5e-6);
            Assert.Equal(975 * deflection, result.DeflectionD, 6);
            Assert.Equal(-1350 * deflection, result.DeflectionU, 6);
        }

        [Fact]
        public void CriticalCombinationsTakeTheFactorsTheirFlagsSelect()
        {
            var combinations = FacadeController.GetCriticalCombinations(Data());

            Assert.Equal(new[] { 1.35, 1.5 }, combinations[0].LoadCase.Select(c => Math.Round(c.Coeff, 6)));
            Assert.Equal(new[] { 1.0, 1.0 }, combinations[1].LoadCase.Select(c => c.Coeff));
            Assert.Equal(new[] { 0, 1 }, combinations.Select(c => c.Index));
        }

        [Fact]
        public void AWorkingDirectoryThatCannotBeCreatedStopsTheCalculation()
        {
            string file = Path.Combine(dir, "file");
            File.WriteAllText(file, "");
            using (var controller = new FacadeController(CancellationToken.None, null, Path.Combine(file, "sub")))
            {
                Assert.Throws<IOException>(() => controller.Calculate(Data()));
            }
        }
    }
}
