using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using PurlinChecks;
using Xunit;

namespace ZalveVan.Tests.Part054SameSpan
{
    [Collection("ProfileCatalogues")]
    public class SameSpanControllerTests
    {
        internal const string Profile = "Z200/2.0";

        internal static void AddProfile()
        {
            var values = new double[69];
            values[(int)ProfileChar.Iy] = 5.5e-6; values[(int)ProfileChar.Iz] = 8e-7; values[(int)ProfileChar.A] = 7.6e-4;
            values[(int)ProfileChar.St] = 0.2; values[(int)ProfileChar.t] = 0.002; values[(int)ProfileChar.m] = 6.0;
            // The section checks read the bending resistance (N m) under Wel_y and the area under Aeff_D.
            values[(int)ProfileChar.Wel_y] = 17000; values[(int)ProfileChar.Aeff_D] = 7e-4;
            ProfilesZ.GetInstance(CountryCode.CZ)[Profile] = new ProfileChars { Name = Profile, Type = ProfileType.Z, Values = values };
        }

        private static Combination Combi(int id, CombinationType type, LoadSituationType situation, params (TypeOfLoadCase lc, Multiply m)[] cases) => new Combination
        {
            Id = id, Name = "C" + id, CombinationType = type, LoadSituation = situation, CombinationStructure = CombinationStructure.Roof,
            LoadCases = cases.Select(c => new LoadCaseInCombination(c.lc, c.m)).ToList(),
        };

        /// <summary>
        /// Four 6 m bays of Z purlins 1.5 m apart under 300 Pa dead load, 1000 Pa snow and 600 Pa
        /// wind uplift: a download and an uplift ULS combination and one SLS combination.
        /// </summary>
        internal static SameSpanData Data()
        {
            var data = new SameSpanData
            {
                CountryCode = CountryCode.CZ,
                System = TalvedexSystem.Butt,
                BayLength = 6,
                BaysCount = 4,
                LoadWidth = 1.5,
                DeadLoad = 300,
                SnowLoad = 1000,
                WindPressure = 400,
                WindUplift = 600,
                DeflectionLimit = 200,
                DeflectionLimit2 = 150,
                Struts = Struts.S1,
                CalculationSettings = SameSpanDataCalculationSettings.Default,
                CombinationsAndLoadCases = new CombinationsAndLoadCases
                {
                    LoadCases = new List<LoadCase>
                    {
                        new LoadCase("G", TypeOfLoadCase.DLr, CombinationStructure.Roof, 1.35f, 0.85f, 1, 1, 1),
                        new LoadCase("S", TypeOfLoadCase.SN1, CombinationStructure.Roof, 1.5f, 1, 0.5f, 0.2f, 0),
                        new LoadCase("W", TypeOfLoadCase.WUr, CombinationStructure.Roof, 1.5f, 1, 0.6f, 0.2f, 0),
                    }
                },
            };
            data.CombinationsAndLoadCases.CombinationsULS.Combinations.Add(Combi(1, CombinationType.ULS, LoadSituationType.UDP, (TypeOfLoadCase.DLr, Multiply.gamma), (TypeOfLoadCase.SN1, Multiply.gamma)));
            data.CombinationsAndLoadCases.CombinationsULS.Combinations.Add(Combi(2, CombinationType.ULS, LoadSituationType.WUPL, (TypeOfLoadCase.DLr, Multiply.zero), (TypeOfLoadCase.WUr, Multiply.gamma)));
            data.CombinationsAndLoadCases.CombinationsSLS.Combinations.Add(Combi(3, CombinationType.SLS, LoadSituationType.UDP, (TypeOfLoadCase.DLr, Multiply.zero), (TypeOfLoadCase.SN1, Multiply.zero)));
            return data;
        }

        [Fact]
        public void ButtJointedPurlinsGiveTheDesignLoadsOfTheGoverningCombinationsAndTheProfileWeight()
        {
            AddProfile();

            var results = (SameSpanResultsSleevedButt)new SameSpanController(CancellationToken.None, null, "").Calculate(Data());

            // By hand: 1.35 * 300 + 1.5 * 1000 = 1905 Pa down, 300 - 1.5 * 600 = -600 Pa up, 300 + 1000 = 1300 Pa SLS.
            var loading = Assert.Single(results.LoadingResults);
            Assert.Equal(1905, loading.UlsDownload, 3);
            Assert.Equal(-600, loading.UlsUplift, 3);
            Assert.Equal(1300, loading.Sls, 3);
            // One profile with one strut layout: 6 kg/m over four 6 m bays.
            var profile = Assert.Single(results.ProfileResults, p => p.Profile == Profile);
            Assert.Equal(144, profile.TotalWeight, 6);
            Assert.Equal("C1", profile.CombinationCriticalDownLoad.Name);
        }

        /// <summary>
        /// The other systems' checks (ElongationCalculator for Selsalix, PurlinCheck for heavy end bays,
        /// ExtendedSystemCalculation for sleeves): the bending check under uplift stands to the one under
        /// download as the design loads do, 900 / 2857.5 N/m.
        /// </summary>
        [Theory]
        [InlineData(TalvedexSystem.Selsalix)]
        [InlineData(TalvedexSystem.Heb)]
        [InlineData(TalvedexSystem.Sleeved)]
        public void EachSystemChecksTheProfileInBendingUnderBothDesignLoads(TalvedexSystem system)
        {
            AddProfile();
            ProfilesZ.GetInstance(CountryCode.CZ).SetMaterial(3.5e8, 4.2e8);
            var data = Data();
            data.System = system;

            var results = new SameSpanController(CancellationToken.None, null, "").Calculate(data);

            var profiles = results is SameSpanResultsHebSelsalix heb ? heb.ProfileResultsEnd.Concat(heb.ProfileResultsInner) : ((SameSpanResultsSleevedButt)results).ProfileResults;
            var checks = profiles.Where(p => p.Profile == Profile).ToList();
            Assert.NotEmpty(checks);
            Assert.All(checks, p =>
            {
                Assert.InRange(p.C1D, 0.1, 1);
                Assert.Equal(900 / 2857.5, p.C1U / p.C1D, 4);
            });
        }

        /// <summary>
        /// The restrained butt-jointed purlin's bending check C4 is the span moment of the partial-fixity
        /// pattern over the effective modulus at the yield strength: 2857.5 N/m * 6² / 8.8 =
        /// 11689.8 N m over 4.8e-5 m³ * 350 MPa = 0.696. It reads the catalogue's yield strength and
        /// the section's iy (Rgy), effective moduli (WyEffC/T) and free-flange values (Ifz_Z,
        /// Rgfz_Z, Wfz1_Z); a catalogue without them (as the bare profile above) gives NaN.
        /// </summary>
        [Fact]
        public void TheButtJointedPurlinsBendingCheckIsTheSpanMomentOverTheEffectiveModulusAtTheYieldStrength()
        {
            AddSectionValues();

            var results = (SameSpanResultsSleevedButt)new SameSpanController(CancellationToken.None, null, "").Calculate(Data());

            var profile = Assert.Single(results.ProfileResults, p => p.Profile == Profile);
            Assert.Equal(2857.5 * 36 / 8.8 / (4.8e-5 * 3.5e8), profile.C4D, 3);
            Assert.InRange(profile.C4U, 0.1, 1);
            // Deflection governs: 5 * 1950 N/m * 6⁴ / (384 * 210 GPa * 5e-6 m⁴) = 31.3 mm over L/200 = 30 mm.
            Assert.Equal(5 * 1950 * 1296 / (384 * 2.1e11 * 5e-6) / 0.03, profile.Check, 4);
        }

        internal static void AddSectionValues()
        {
            AddProfile();
            var catalogue = ProfilesZ.GetInstance(CountryCode.CZ);
            var values = catalogue[Profile].Values;
            values[(int)ProfileChar.Rgy] = 0.085; values[(int)ProfileChar.WyEffC] = 4.8e-5; values[(int)ProfileChar.WyEffT] = 5.2e-5;
            values[(int)ProfileChar.Ifz_Z] = 1.5e-7; values[(int)ProfileChar.Rgfz_Z] = 0.02; values[(int)ProfileChar.Wfz1_Z] = 4e-6;
            values[(int)ProfileChar.IyEff_D] = 5e-6; values[(int)ProfileChar.MzCapEff] = 3000; values[(int)ProfileChar.Ifc] = 1.5e-7;
            catalogue.SetMaterial(3.5e8, 4.2e8);
        }

        /// <summary>
        /// A restrained purlin (the data model's default, as after a sandwich panel is worked out)
        /// takes the composite check that PurlinCheck's combination piece reads as
        /// default(StabilityRestriction); the non-restrained one the interaction between struts.
        /// So the sleeved span gives that piece's bending check in the simple piece (steep roof) and
        /// in the sleeved system's checks (ExtendedSystemCalculation), both pieces.
        /// </summary>
        [Theory]
        [InlineData(TalvedexSystem.Heb, RoofType.SteepSlope)]
        [InlineData(TalvedexSystem.Sleeved, RoofType.RegularSlope)]
        [InlineData(TalvedexSystem.Sleeved, RoofType.SteepSlope)]
        public void ARestrainedPurlinTakesTheCompositeCheckInEachPiece(TalvedexSystem system, RoofType roof)
        {
            AddSectionValues();
            ProfileResult SigmaSpan(TalvedexSystem s, RoofType r)
            {
                var data = Data();
                data.System = s;
                data.RoofType = r;
                var results = new SameSpanController(CancellationToken.None, null, "").Calculate(data);
                return (results is SameSpanResultsHebSelsalix heb ? heb.ProfileResultsEnd : ((SameSpanResultsSleevedButt)results).ProfileResults).Single(p => p.Profile == Profile);
            }

            var composite = SigmaSpan(TalvedexSystem.Heb, RoofType.RegularSlope).C4D;
            Assert.InRange(composite, 0.1, 1);
            Assert.Equal(composite, SigmaSpan(system, roof).C4D, 9);
        }

        /// <summary>
        /// Selsalix (ElongationCalculator) reads the same restraint under two more names of other versions;
        /// restrained, it takes the composite check too, below the interaction between struts of
        /// the non-restrained purlin (the simple piece, steep roof).
        /// </summary>
        [Fact]
        public void RestraintLowersTheSelsalixPurlinsBendingCheck()
        {
            AddSectionValues();
            double EndSpan(StabilityRestriction restraint)
            {
                var data = Data();
                data.System = TalvedexSystem.Selsalix;
                data.RoofType = RoofType.SteepSlope;
                data.PurlinStability = restraint;
                return ((SameSpanResultsHebSelsalix)new SameSpanController(CancellationToken.None, null, "").Calculate(data)).ProfileResultsEnd.Single(p => p.Profile == Profile).C4D;
            }

            Assert.InRange(EndSpan(StabilityRestriction.Restrained), 0.1, 0.9 * EndSpan(StabilityRestriction.NonRestrained));
        }

        [Fact]
        public void CalculateRefusesAModelThatIsNoSameSpanData()
        {
            Assert.Throws<ArgumentNullException>(() => new SameSpanController(CancellationToken.None, null, "").Calculate(new VariableSpanData()));
        }

        [Fact]
        public void ASystemWithoutAStandardCalculationFails()
        {
            AddProfile();
            var data = Data();
            data.System = TalvedexSystem.Continuous;
            Assert.Throws<NotSupportedException>(() => new SameSpanController(CancellationToken.None, null, "").Calculate(data));
        }

        [Fact]
        public void ElongatedBaysBeyondTheFourthAddTheirOverlapsToTheCombinedLoad()
        {
            // 2 * (0.5 + 6 + 0.3 + 0.064) * 10 = 137.28 for up to four bays; each bay beyond adds (6 + 0.6 + 0.064) * 10.
            Assert.Equal(137.28, ElongationCalculator.CalculateCombinedLoad(6, 0.5, 0.3, 10, 4), 9);
            Assert.Equal(137.28 + 2 * 66.64, ElongationCalculator.CalculateCombinedLoad(6, 0.5, 0.3, 10, 6), 9);
            // The second-span row of the main column takes the eta of the span before it.
            Assert.Equal(ElongationCalculator.GetBaseCoefficients(1, true), ElongationCalculator.GetBaseCoefficients(2, true));
        }

        /// <summary>
        /// The characteristic uplift combinations of the variable-span model each add to the
        /// governing uplift deflection of a bay: a second, smaller one (the wind's psi0 share)
        /// leaves the first one's deflection as it is. The same-span run applies them on its
        /// variable-span model (CalculateSameSpanPurlins) and then exports to the spreadsheet, which
        /// needs WPF, so the step is called here on its own.
        /// </summary>
        [Fact]
        public void ASmallerCharacteristicUpliftCombinationLeavesTheGoverningUpliftDeflection()
        {
            AddProfile();
            var dir = System.IO.Directory.CreateTempSubdirectory("samespanuplift").FullName;
            try
            {
                CombinationCritical Uplift(int index, float coeff) => new CombinationCritical
                {
                    Index = index, CombinationType = CombinationType.SLS, LoadSituation = LoadSituationType.WUPL,
                    LoadCase = new List<LoadCaseCalc> { new LoadCaseCalc { TypeOfLoadCase = TypeOfLoadCase.WUr, Coeff = coeff } },
                };
                var combinations = new List<CombinationCritical> { Uplift(0, 1), Uplift(1, 0.6f) };
                var model = new VariableSpanData
                {
                    CountryCode = CountryCode.CZ, NumberOfBays = 3, LoadWidth = 1.5, WindUplift = 600, OverlapsType = OverlapsType.UserInput, SimpleAnalysisModel = true,
                    Bays = new List<VariableSpan> { new VariableSpanFirst { Length = 6, Profile = Profile }, new VariableSpan { Length = 6, Profile = Profile, Index = 1 }, new VariableSpanLast { Length = 6, Profile = Profile, Index = 2 } },
                };
                IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
                var param = new VariableSpanStructuralModelBuilder().Build(model, dir, out _, ref map);
                new FemService().Calculate(param);
                var service = new VariableSpanFemResultsService();
                service.InitializeResults(param, model, combinations, map, false);
                var apply = typeof(SameSpanController).GetMethod("ApplyCombinations", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                double DeflectionU(int count)
                {
                    var results = Enumerable.Range(0, 3).Select(i => new ProfileResult()).ToList();
                    apply.Invoke(new SameSpanController(CancellationToken.None, null, dir), new object[] { Data(), results, service, combinations.Take(count).ToList() });
                    return results[0].DeflectionU;
                }

                var governing = DeflectionU(1);

                Assert.NotEqual(0, governing);
                Assert.Equal(governing, DeflectionU(2), 9);
            }
            finally
            {
                System.IO.Directory.Delete(dir, true);
            }
        }
    }
}
