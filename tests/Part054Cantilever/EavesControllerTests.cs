using System;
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
    public class EavesControllerTests
    {
        internal static ProfileChars Profile(string name, double scale)
        {
            var values = new double[(int)ProfileChar.Count];
            values[(int)ProfileChar.Iy] = 4.5e-6 * scale;
            values[(int)ProfileChar.Iz] = 6.0e-7 * scale;
            values[(int)ProfileChar.It] = 9.2e-10 * scale;
            values[(int)ProfileChar.Iw] = 5.0e-9 * scale;
            values[(int)ProfileChar.Wy] = values[(int)ProfileChar.MyCapEff] = 1.0e4 * scale;
            values[(int)ProfileChar.Wz] = 2.0e3 * scale;
            values[(int)ProfileChar.St] = 0.2;
            values[(int)ProfileChar.Hp] = 0.07;
            values[(int)ProfileChar.t] = 0.002;
            values[(int)ProfileChar.A] = 6.9e-4 * scale;
            values[(int)ProfileChar.m] = 5.4 * scale;
            values[(int)ProfileChar.Aeff_D] = 6.0e-4 * scale;
            values[(int)ProfileChar.IyEff_D] = 4.0e-6 * scale;
            values[(int)ProfileChar.WzEffU] = values[(int)ProfileChar.MzCapEff] = 2.0e3 * scale;
            values[(int)ProfileChar.Rgy] = 0.08;
            values[(int)ProfileChar.Rgz] = 0.03;
            return new ProfileChars { Name = name, Type = ProfileType.Z, Values = values };
        }

        private static EavesData Data()
        {
            return new EavesData
            {
                CountryCode = CountryCode.Cz,
                BeamLength = 6,
                Centres = 1.5,
                Struts = Struts.S0,
                CladdingType = WallCladdingType.Sheeting,
                WallLoadingHeight = 1.0,
                DistanceToSideRails = 2.0,
                CladdingWeight = 150,
                WindPressure = 500,
                WindUplift = 700,
                VerticalDeflectionLimit = 200,
                VerticalDeflectionLimit2 = 250,
                RoofLoad = new LoadData { DeadLoad = 300, SnowLoad = 800, WindPressure = 200, WindUplift = 400 },
                CombinationsAndLoadCases = Combinations(),
            };
        }

        private static Combination Combination(int id, CombinationType type, LoadSituationType situation, LoadSituationType horizontal, params (TypeOfLoadCase, Multiply)[] cases)
        {
            return new Combination
            {
                Id = id, CombinationType = type, LoadSituation = situation, LoadSituationHorizontal = horizontal,
                LoadCases = cases.Select(c => new LoadCaseInCombination(c.Item1, c.Item2)).ToList()
            };
        }

        // Down load (self weight, roof and wall dead loads, snow, wall wind), uplift (roof and wall
        // wind against the dead loads) and a serviceability combination.
        private static CombinationsAndLoadCases Combinations()
        {
            var result = new CombinationsAndLoadCases();
            foreach (var type in new[] { TypeOfLoadCase.SW, TypeOfLoadCase.DLr, TypeOfLoadCase.DLw, TypeOfLoadCase.SN1, TypeOfLoadCase.WPr, TypeOfLoadCase.WUr, TypeOfLoadCase.WPw, TypeOfLoadCase.WUw })
                result.LoadCases.Add(new LoadCase(type.ToString(), type, CombinationStructure.Roof, type <= TypeOfLoadCase.DLw ? 1.35f : 1.5f, 0.85f, 0.6f, 0.5f, 0f));
            result.CombinationsULS.Combinations.Add(Combination(1, CombinationType.ULS, LoadSituationType.UDP, LoadSituationType.UDP,
                (TypeOfLoadCase.SW, Multiply.Gamma), (TypeOfLoadCase.DLr, Multiply.Gamma), (TypeOfLoadCase.DLw, Multiply.Gamma), (TypeOfLoadCase.SN1, Multiply.Gamma), (TypeOfLoadCase.WPw, Multiply.Gamma)));
            result.CombinationsULS.Combinations.Add(Combination(2, CombinationType.ULS, LoadSituationType.WUPL, LoadSituationType.WUPL,
                (TypeOfLoadCase.SW, Multiply.zero), (TypeOfLoadCase.DLr, Multiply.zero), (TypeOfLoadCase.WUr, Multiply.Gamma), (TypeOfLoadCase.WUw, Multiply.Gamma)));
            result.CombinationsSLS.Combinations.Add(Combination(3, CombinationType.SLS, LoadSituationType.UDP, LoadSituationType.UDP,
                (TypeOfLoadCase.SW, Multiply.zero), (TypeOfLoadCase.DLr, Multiply.zero), (TypeOfLoadCase.DLw, Multiply.zero), (TypeOfLoadCase.SN1, Multiply.zero)));
            return result;
        }

        [Fact]
        public void EavesBeamIsCheckedForEveryProfileAndTheStifferOneIsLessUtilised()
        {
            var profiles = ProfilesE.GetInstance(CountryCode.Cz);
            profiles.Clear();
            profiles.SetMaterial(3.5e8, 4.2e8);
            profiles["E200/2.0"] = Profile("E200/2.0", 1);
            profiles["E200/3.0"] = Profile("E200/3.0", 1.5);
            var data = Data();

            using (var controller = new EavesController(CancellationToken.None, null, "."))
            {
                var results = (SameSpanResultsSleevedButt)controller.Calculate(data);

                Assert.Equal(TalvedexSystem.Eaves, results.System);
                Assert.Equal(new[] { "E200/2.0", "E200/3.0" }, results.ProfileResults.Select(r => r.Profile));
                Assert.All(results.ProfileResults, r => Assert.True(r.Check > 0 && r.C1D > 0));
                Assert.True(results.ProfileResults[1].Check < results.ProfileResults[0].Check);
                // Z: 1.35 (roof dead 300 + wall cladding 150 x 1 m over the half centres 0.75 m) + 1.5 snow 800;
                // uplift 300 - 1.5 x 400. Y: 1.5 x the larger wall wind, 700, both ways.
                Assert.Equal(1875, results.LoadingResults[0].UlsDownload, 3);
                Assert.Equal(-300, results.LoadingResults[0].UlsUplift, 3);
                Assert.Equal(1050, results.LoadingResults[1].UlsDownload, 3);
                Assert.Equal(-1050, results.LoadingResults[1].UlsUplift, 3);
                Assert.Equal(TypeOfLoadCase.SW, results.Reactions.ReactionsLoadCase[0].TypeOfLoadCase);
            }
        }

        [Theory]
        [InlineData(CountryCode.Cz, true)]
        [InlineData(CountryCode.De, false)]
        public void AccidentalSnowIsCheckedApartWhereTheCountryHasIt(CountryCode country, bool hasAccidentalSnow)
        {
            var data = Data();
            data.CountryCode = country;
            data.IsSnowLoadAcc1 = true;
            data.SnowLoadAcc1 = 1200;
            data.SnowDriftsAcc1 = new SnowDrifts { Value = 1200, Length = 2 };
            data.CombinationsAndLoadCases.LoadCases.Add(new LoadCase("SAd1", TypeOfLoadCase.SAd1, CombinationStructure.Roof, 1f, 1f, 1f, 1f, 1f));
            data.CombinationsAndLoadCases.CombinationsAccidental.Combinations.Add(Combination(4, CombinationType.ULS, LoadSituationType.Accidental, LoadSituationType.Accidental,
                (TypeOfLoadCase.SW, Multiply.zero), (TypeOfLoadCase.DLr, Multiply.zero), (TypeOfLoadCase.SAd1, Multiply.zero)));

            var input = EavesController.GetInputParamsEaves(data, CI.Geometry3D.Axis.Z, EavesController.GetCriticalCombinations(data).Select(c => c.Z).ToList());

            // Ordinary down load over the half centres 0.75 m: 1.35 (300 + 200) + 1.5 x 800; the
            // accidental combination, 300 + 1200, does not take part in it.
            Assert.Equal(1875 * 0.75, input.Qdd, 3);
            Assert.Equal(hasAccidentalSnow ? 1500 * 0.75 : 0, input.QddAcc1, 3);
            Assert.Equal(hasAccidentalSnow, input.CombiDownloadDesignAcc1New != null);
        }

        [Fact]
        public void TheGutterAddsItsSelfWeightToTheDownLoadButLeavesTheUplift()
        {
            var data = Data();
            var combinations = EavesController.GetCriticalCombinations(data).Select(c => c.Z).ToList();
            var plain = EavesController.GetInputParamsEaves(data, CI.Geometry3D.Axis.Z, combinations);
            data.IsGutter = true;
            data.GutterWidth = 0.2;
            data.GutterHeight = 0.1;

            var withGutter = EavesController.GetInputParamsEaves(data, CI.Geometry3D.Axis.Z, combinations);

            // The gutter area 0.2 x 0.1 x 10000 = 200 is carried by the self-weight case (1.35 down).
            Assert.Equal(plain.Qdd + 1.35 * 200, withGutter.Qdd, 3);
            Assert.Equal(plain.Qud, withGutter.Qud, 9);
        }

        [Fact]
        public void DriftsOnTheSecondSnowCaseRaiseTheDownDeflection()
        {
            var profiles = ProfilesE.GetInstance(CountryCode.Cz);
            profiles.Clear();
            profiles.SetMaterial(3.5e8, 4.2e8);
            profiles["E200/2.0"] = Profile("E200/2.0", 1);
            var data = Data();
            // From 1000 m up the snow is the second snow case, SN2, in every combination.
            data.SnowData = new Pelvilor.DataModel.Snow.SnowLoad { Altitude = 1000 };
            var combinations = data.CombinationsAndLoadCases;
            combinations.LoadCases.Single(c => c.TypeOfLoadCase == TypeOfLoadCase.SN1).TypeOfLoadCase = TypeOfLoadCase.SN2;
            foreach (var snow in combinations.CombinationsULS.Combinations.Concat(combinations.CombinationsSLS.Combinations).SelectMany(c => c.LoadCases).Where(c => c.TypeOfLoadCase == TypeOfLoadCase.SN1))
                snow.TypeOfLoadCase = TypeOfLoadCase.SN2;
            double DeflectionD()
            {
                using var controller = new EavesController(CancellationToken.None, null, ".");
                return ((SameSpanResultsSleevedButt)controller.Calculate(data)).ProfileResults[0].DeflectionD;
            }
            double plain = DeflectionD();

            data.IsSnowDrifts = true;
            data.SnowDrifts = new SnowDrifts { Value = 1600, Length = 2 };

            Assert.True(DeflectionD() > plain);
        }

        [Fact]
        public void AModelOfAnotherTypeIsRefused()
        {
            using (var controller = new EavesController(CancellationToken.None, null, "."))
            {
                Assert.Throws<ArgumentNullException>(() => controller.Calculate(new SameSpanData()));
            }
        }
            [Fact]
        public void TheCriticalTemperatureMethodKeepsTheRoomTemperatureRatiosOfTheFireLoads()
        {
            var profiles = ProfilesE.GetInstance(CountryCode.Cz);
            profiles.Clear();
            profiles.SetMaterial(3.5e8, 4.2e8);
            profiles["E200/2.0"] = Profile("E200/2.0", 1);
            var data = Data();
            data.CombinationsAndLoadCases.CombinationsAccidental.Combinations.Add(Combination(4, CombinationType.ULS, LoadSituationType.FireUDP, LoadSituationType.FireWUPL,
                (TypeOfLoadCase.SW, Multiply.zero), (TypeOfLoadCase.DLr, Multiply.zero), (TypeOfLoadCase.DLw, Multiply.zero)));
            ProfileResult Fire(FireResistanceMethod method)
            {
                data.FireResistanceData = new FireResistanceData { FireResistanceType = FireResistanceType.R30, FireResistanceMethod = method };
                using var controller = new EavesController(CancellationToken.None, null, ".");
                return ((SameSpanResultsSleevedButt)controller.Calculate(data)).ProfileResults[0].FireResistance.ProfileResult;
            }

            var critical = Fire(FireResistanceMethod.CriticalTemperature);
            var domain = Fire(FireResistanceMethod.ResistanceDomain);

            // The resistance domain checks with the capacities reduced by the fire.
            Assert.True(critical.C1D < domain.C1D);
        }
    }
}
