using System;
using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.SideRails;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.SideRails;
using Xunit;

namespace ZalveVan.Tests.Part054SideRails
{
    [Collection("ProfileCatalogues")]
    public class SideRailsCalculationTests : IDisposable
    {
        private const string Profile = "Z200/2.0 rail";

        public SideRailsCalculationTests()
        {
            var values = new double[(int)ProfileChar.Count];
            values[(int)ProfileChar.Iy] = 5.0e-6;
            values[(int)ProfileChar.Iz] = 6.0e-7;
            values[(int)ProfileChar.It] = 1.5e-9;
            values[(int)ProfileChar.Iw] = 5.0e-9;
            values[(int)ProfileChar.Wy] = 5.0e-5;
            values[(int)ProfileChar.Wz] = 1.0e-5;
            values[(int)ProfileChar.St] = 0.2;
            values[(int)ProfileChar.Hp] = 0.07;
            values[(int)ProfileChar.t] = 0.002;
            values[(int)ProfileChar.A] = 7.0e-4;
            values[(int)ProfileChar.m] = 5.5;
            values[(int)ProfileChar.IyEff] = 4.8e-6;
            values[(int)ProfileChar.WyEffC] = 4.6e-5;
            values[(int)ProfileChar.WyEffT] = 4.8e-5;
            values[(int)ProfileChar.Aeff] = 6.0e-4;
            values[(int)ProfileChar.Rgy] = 0.08;
            values[(int)ProfileChar.Rgz] = 0.03;
            values[(int)ProfileChar.Dp] = 0.065;
            values[(int)ProfileChar.Lh] = 0.1;
            values[(int)ProfileChar.Ld] = 0.1;
            values[(int)ProfileChar.t1] = 0.002;
            values[(int)ProfileChar.t2] = 0.002;
            values[(int)ProfileChar.MyCapEff] = 16000;
            values[(int)ProfileChar.IyEff_D] = 4.6e-6;
            values[(int)ProfileChar.WyEffC_D] = 4.4e-5;
            values[(int)ProfileChar.WyEffT_D] = 4.6e-5;
            values[(int)ProfileChar.MyCapEffU_D] = 15000;
            values[(int)ProfileChar.MyCapEffL_D] = 15500;
            values[(int)ProfileChar.Aeff_D] = 5.8e-4;
            values[(int)ProfileChar.IzEff] = 5.5e-7;
            values[(int)ProfileChar.WzEffU] = 9.0e-6;
            values[(int)ProfileChar.WzEffL] = 9.0e-6;
            values[(int)ProfileChar.MzCapEff] = 3000;
            values[(int)ProfileChar.Ifz_Z] = 1.5e-7;
            values[(int)ProfileChar.Rgfz_Z] = 0.02;
            values[(int)ProfileChar.Wfz2_Z] = 4.0e-6;
            values[(int)ProfileChar.Wfz1_Z] = 4.0e-6;
            values[(int)ProfileChar.Mcfzt2_Z] = 1400;
            values[(int)ProfileChar.Mcfzt1_Z] = 1400;
            values[(int)ProfileChar.khd] = 0.2;
            values[(int)ProfileChar.khu] = 0.2;
            values[(int)ProfileChar.khu2] = 0.2;
            values[(int)ProfileChar.Mplrd] = 18000;
            values[(int)ProfileChar.Mfrd] = 9000;
            values[(int)ProfileChar.Ku] = 0.5;
            values[(int)ProfileChar.Kd] = 0.5;
            ProfilesZ.GetInstance(CountryCode.Cz).SetMaterial(3.5e8, 4.2e8);
            ProfilesZ.GetInstance(CountryCode.Cz)[Profile] = new ProfileChars { Name = Profile, Type = ProfileType.Z, Values = values };
            ProfilesC.GetInstance(CountryCode.Cz).SetMaterial(3.5e8, 4.2e8);
            ProfilesC.GetInstance(CountryCode.Cz)["C" + Profile] = new ProfileChars { Name = "C" + Profile, Type = ProfileType.C, Values = values };
        }

        public void Dispose()
        {
            ProfilesZ.GetInstance(CountryCode.Cz).Remove(Profile);
            ProfilesC.GetInstance(CountryCode.Cz).Remove("C" + Profile);
        }

        private static SideRailsData2 Data(TalvedexSystem system) => new SideRailsData2
        {
            Version = 4,
            CountryCode = CountryCode.Cz,
            BayCount = 4,
            BayLength = 6,
            Centres = 1.5,
            CladdingType = WallCladdingType.Suspended,
            CladdingWeight = 150,
            DeflectionLimit = 200,
            TalvedexSystem = system,
            Struts = Struts.S0,
            WindPressure = 600,
            WindUplift = 800,
            CalculationSettings = SideRailsCalculationSettings.Default,
            CombinationsAndLoadCases = Combinations(),
        };

        // The wall's load cases (cladding weight, wind pressure and suction) in a pressure, a suction
        // and a serviceability combination, as the user's combinations give them.
        private static CombinationsAndLoadCases Combinations()
        {
            var combinations = new CombinationsAndLoadCases();
            combinations.LoadCases.Add(new LoadCase("DLw", TypeOfLoadCase.DLw, CombinationStructure.Wall, 1.35f, 1f, 1f, 1f, 1f));
            combinations.LoadCases.Add(new LoadCase("WPw", TypeOfLoadCase.WPw, CombinationStructure.Wall, 1.5f, 1f, 0.6f, 0.2f, 0f));
            combinations.LoadCases.Add(new LoadCase("WUw", TypeOfLoadCase.WUw, CombinationStructure.Wall, 1.5f, 1f, 0.6f, 0.2f, 0f));
            Combination Co(int index, CombinationType type, Multiply dead, TypeOfLoadCase wind, Multiply windFactor) => new Combination
            {
                Index = index, Name = "CO" + index, CombinationType = type, LoadSituation = LoadSituationType.UDP, LoadSituationHorizontal = LoadSituationType.WUPL,
                LoadCases = { new LoadCaseInCombination(TypeOfLoadCase.DLw, dead), new LoadCaseInCombination(wind, windFactor) },
            };
            combinations.CombinationsULS.Combinations.Add(Co(1, CombinationType.ULS, Multiply.Gamma, TypeOfLoadCase.WPw, Multiply.Gamma));
            combinations.CombinationsULS.Combinations.Add(Co(2, CombinationType.ULS, Multiply.zero, TypeOfLoadCase.WUw, Multiply.Gamma));
            combinations.CombinationsSLS.Combinations.Add(Co(3, CombinationType.SLS, Multiply.zero, TypeOfLoadCase.WPw, Multiply.zero));
            return combinations;
        }

        private static SideRailsCalculation Controller() => new SideRailsCalculation(CancellationToken.None, null, System.IO.Path.GetTempPath());

        [Fact]
        public void MemberDesign()
        {
            var results = (SameSpanResultsSleevedButt)Controller().Calculate(Data(TalvedexSystem.Butt));

            Assert.Equal(TalvedexSystem.Butt, results.System);
            var profile = results.ProfileResults.Single(r => r.Name == Profile);
            // The serviceability wind pressure on the rail's centres, 600 * 1.5 N/m, bends the single
            // span: 5 q L^4 / (384 E I) with the effective inertia.
            Assert.Equal(5 * 900.0 * 6 * 6 * 6 * 6 / (384 * 2.1e11 * 4.6e-6), profile.DeflectionD, 9);
            // The section carries the wall; the larger suction governs over the pressure.
            Assert.True(profile.Status);
            Assert.InRange(profile.UpliftCheck, profile.DownloadCheck, 1);
        }

        [Fact]
        public void CombinationsPairTheVerticalAndTheHorizontalLoadSituation()
        {
            var pairs = SideRailsCalculation.GetCriticalCombinations(Data(TalvedexSystem.Butt));

            Assert.Equal(3, pairs.Count);
            Assert.All(pairs, pair => Assert.Equal(LoadSituationType.UDP, pair.Item1.LoadSituation));
            Assert.All(pairs, pair => Assert.Equal(LoadSituationType.WUPL, pair.Item2.LoadSituation));
            Assert.Equal(1.35, pairs[0].Item1.LoadCase.Single(lc => lc.TypeOfLoadCase == TypeOfLoadCase.DLw).Coeff, 6);
        }

        [Fact]
        public void WallDesign()
        {
            // The wall screen builds its geometry with its own system (Butt by default).
            var geometry = new SideRailsGeometry(TalvedexSystem.Butt);

            var results = Controller().CalculateWall(Data(TalvedexSystem.Butt), geometry);

            // One result per distinct loading group, each for the bays of every row in the group.
            var groups = geometry.SideRailsLoadingGroups.Distinct().OrderBy(g => g).ToList();
            Assert.Equal(groups.Count, results.Data.Count);
            Assert.Equal(groups.Select(g => geometry.SideRailsLoadingGroups.Count(x => x == g)), results.Data.Select(d => d.BeamsInGroup));
            var first = (SameSpanResultsSleevedButt)results.Data[0].Results;
            Assert.Contains(first.ProfileResults, r => r.Name.EndsWith(" 1"));
        }

        [Fact]
        public void SleevedRailsAreCheckedByTheSleevedCheck()
        {
            var results = (SameSpanResultsSleevedButt)Controller().Calculate(Data(TalvedexSystem.Sleeved));

            Assert.Equal(TalvedexSystem.Sleeved, results.System);
            var profile = results.ProfileResults.Single(r => r.Name == Profile);
            Assert.True(profile.DownloadCheck > 0 && profile.UpliftCheck > 0);
        }

        [Fact]
        public void TTStitchedRailsSplitIntoEndAndInnerBays()
        {
            var results = (SameSpanResultsHebSelsalix)Controller().Calculate(Data(TalvedexSystem.Heb));

            Assert.Equal(TalvedexSystem.Heb, results.System);
            Assert.Equal(results.ProfileResultsEnd.Count, results.ProfileResultsInner.Count);
            Assert.NotEmpty(results.ProfileResultsEnd);
        }

        [Fact]
        public void ExtendedInputChecksTheChosenProfileOfEachBayPosition()
        {
            var data = Data(TalvedexSystem.Butt);
            data.IsExtendedInput = true;
            data.ExtendedData = Enumerable.Range(0, 3).Select(i => new SideRailsExtendedData { Profile = Profile, StrutsCount = 0, WindPressure = 600 + 100 * i, WindUplift = 800 }).ToArray();

            var results = (SameSpanResultsExtended)Controller().Calculate(data);

            Assert.Equal(3, results.ProfileResults.Count);
            Assert.Equal(3, results.LoadingResults.Count);
            // A larger bay pressure gives a larger deflection of the same section.
            Assert.True(results.ProfileResults[2].DeflectionD > results.ProfileResults[0].DeflectionD);
        }

        [Fact]
        public void FireCombinationsGiveAFireResultOnlyWhenFireResistanceIsAsked()
        {
            var data = Data(TalvedexSystem.Butt);
            data.CombinationsAndLoadCases.CombinationsAccidental.Combinations.Add(new Combination
            {
                Index = 4, Name = "CO4", CombinationType = CombinationType.ULS, LoadSituation = LoadSituationType.FireUDP, LoadSituationHorizontal = LoadSituationType.FireWUPL,
                LoadCases = { new LoadCaseInCombination(TypeOfLoadCase.DLw, Multiply.zero), new LoadCaseInCombination(TypeOfLoadCase.WUw, Multiply.zero) },
            });

            var plain = (SameSpanResultsSleevedButt)Controller().Calculate(data);
            data.FireResistanceData = new FireResistanceData { FireResistanceType = FireResistanceType.R30, FireResistanceMethod = FireResistanceMethod.CriticalTemperature };
            var fire = (SameSpanResultsSleevedButt)Controller().Calculate(data);

            Assert.Null(plain.ProfileResults.Single(r => r.Name == Profile).FireResistance);
            Assert.NotNull(fire.ProfileResults.Single(r => r.Name == Profile).FireResistance);
            data.FireResistanceData.FireResistanceMethod = FireResistanceMethod.ResistanceDomain;
            var domain = (SameSpanResultsSleevedButt)Controller().Calculate(data);
            var a = fire.ProfileResults.Single(r => r.Name == Profile).FireResistance.ProfileResult;
            var b = domain.ProfileResults.Single(r => r.Name == Profile).FireResistance.ProfileResult;
            // The critical-temperature method keeps the section ratios of the fire loads at room
            // temperature; the resistance domain reduces the capacities. Both take C4U from the fire run.
            Assert.True(a.C1U < b.C1U);
            Assert.Equal(b.C4U, a.C4U, 9);
        }

        [Fact]
        public void OtherInputIsRejected()
        {
            Assert.Throws<System.ArgumentNullException>(() => Controller().Calculate(new object()));
            Assert.Throws<System.ArgumentNullException>(() => Controller().CalculateWall(null, new SideRailsGeometry(TalvedexSystem.Continuous)));
        }
    }
}
