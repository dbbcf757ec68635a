using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Universal;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using Xunit;

namespace ZalveVan.Tests.Part054Trimmer
{
    [Collection("ProfileCatalogues")]
    public class UniversalModuleControllerTests : IDisposable
    {
        private const string Profile = "C200/2.0";
        private readonly string dir = Directory.CreateTempSubdirectory("trimmer").FullName;

        public UniversalModuleControllerTests()
        {
            var values = new double[69];
            values[(int)ProfileChar.Iy] = 5e-6;
            values[(int)ProfileChar.Iz] = 2e-7;
            values[(int)ProfileChar.A] = 7e-4;
            values[(int)ProfileChar.St] = 0.2;
            values[(int)ProfileChar.t] = 0.002;
            values[(int)ProfileChar.Weight] = 5.5;
            ProfilesC.GetInstance(CountryCode.Cz)[Profile] = new ProfileChars { Name = Profile, Type = ProfileType.C, Values = values };
        }

        public void Dispose()
        {
            ProfilesC.GetInstance(CountryCode.Cz).Remove(Profile);
            Directory.Delete(dir, true);
        }

        private static Positions P(double x) => new Positions { Position = x };

        /// <summary>
        /// A roof trimmer over a 4 m x 2 m opening: one horizontal member across the width, a
        /// simply supported 4 m span, joined at both ends, with one ULS combination.
        /// </summary>
        private static UniversalData Trimmer()
        {
            var member = new MemberData
            {
                Id = 1, Name = "T1", X1 = P(0), Y1 = P(0.5), X2 = P(1), Y2 = P(0.5), LevelOfCalculation = 1,
                LoadWidthLeft = new List<ZoneData>(), LoadWidthRight = new List<ZoneData>()
            };
            var data = new UniversalData
            {
                CountryCode = CountryCode.Cz, UniversalDataSystem = UniversalDataSystem.Roof, LoadingArea = LoadingArea.CornerX,
                CalculationSettings = new CalculationSettingsUniversalModel(), ProfileType = ProfileType.C, ProfileTypeSecondary = ProfileType.C,
                ProfileTypes = new List<ProfileType> { ProfileType.C }, CombinationsAndLoadCases = new CombinationsAndLoadCases()
            };
            data.Geometry.Width = 4;
            data.Geometry.Length = 2;
            data.Geometry.Members.Add(member);
            data.Connections.Add(new Connection { Id = 1, Key = "B1", Name = "A", X = member.X1, Y = member.Y1 });
            data.Connections.Add(new Connection { Id = 1, Key = "B1", Name = "B", X = member.X2, Y = member.Y2 });
            data.CombinationsAndLoadCases.LoadCases.Add(new LoadCase { TypeOfLoadCase = TypeOfLoadCase.DLr, Gamma = 1.35f, CombinationStructure = CombinationStructure.Old });
            var combination = new Combination { CombinationType = CombinationType.ULS, LoadSituation = LoadSituationType.UDP };
            combination.LoadCases.Add(new LoadCaseInCombination(TypeOfLoadCase.DLr, Multiply.Gamma));
            data.CombinationsAndLoadCases.CombinationsULS.Combinations.Add(combination);
            return data;
        }

        [Fact]
        public void TrimmerCalculationCarriesTheProfileWeightAsASimplySupportedBeam()
        {
            UniversalModuleResults results;
            CalculationUniversalModuleData calculation;
            using (var controller = new UniversalModuleController(CancellationToken.None, null, dir))
            {
                controller.SetServices(new UniversalModelStructuralModelBuilder(), new FemService(), new UniversalModelFemResultsService(), null);
                var (checkResults, data) = controller.CalculateUM(Trimmer());
                results = (UniversalModuleResults)checkResults;
                calculation = data;
            }

            // The member is checked with one profile of the chosen (C) catalogue.
            Assert.Contains(results.LevelResults.Single().BeamChecks.Single().ProfileResult.Single().Name, ProfilesC.GetInstance(CountryCode.Cz).Keys);
            // 5.5 kg per metre, 55 N/m, over 4 m: M = qL^2/8 = 110, R = qL/2 = 110.
            var selfWeight = calculation.ResultsSWOnMember[1][Profile].LoadCaseCombiResults[0];
            Assert.Equal(110, selfWeight.Results.Max(s => Math.Abs(s.My)), 6);
            Assert.Equal(110, selfWeight.Rz1, 6);
            Assert.Equal(110, selfWeight.Rz2, 6);
            // The export's per-member results carry the profile's weight under the self-weight case.
            var exported = UniversalModuleController.GetAllResultsForLoadcases(calculation.Data, calculation.Data.Geometry.Members[0], calculation.PointsOnMember, 55);
            Assert.Equal(110, exported.LoadCaseCombiResults.Single(r => r.TypeOfLoadCase == TypeOfLoadCase.SW).Rz1, 6);
            // The end support, where the load ends, carries the shear -R.
            Assert.Equal(-110, exported.LoadCaseCombiResults.Single(r => r.TypeOfLoadCase == TypeOfLoadCase.SW).Results.First(s => s.SectionId == 4).Vz, 6);
        }

        /// <summary>
        /// The trimmer screen's default roof combinations reach the member: the calculation runs
        /// through them, and the checks get the 6.10b design loads of the roof's dead load
        /// (300 Pa), snow (1000 Pa) and uplift (600 Pa).
        /// </summary>
        [Fact]
        public void TheScreensDefaultCombinationsGiveTheMemberItsDesignLoads()
        {
            var data = Trimmer();
            data.CombinationsAndLoadCases = Pelvilor.CalcController.Combinations.CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Roof);
            data.Load.DeadLoad = 300;
            data.Load.SnowLoad = 1000;
            data.Load.WindUplift = 600;
            using (var controller = new UniversalModuleController(CancellationToken.None, null, dir))
            {
                controller.SetServices(new UniversalModelStructuralModelBuilder(), new FemService(), new UniversalModelFemResultsService(), null);
                Assert.NotEmpty(((UniversalModuleResults)controller.CalculateUM(data).Item1).LevelResults.Single().BeamChecks.Single().ProfileResult);
            }

            var input = UniversalModuleController.GetInputParams(data, data.Geometry.Members[0], UniversalModuleController.GetCriticalCombinations(data));

            Assert.Equal(0.8518518 * 1.35 * 300 + 1.5 * 1000, input.DesignLoadDownLoad, 2);
            Assert.Equal(300 - 1.5 * 600, input.DesignLoadUplift, 3);
        }

        /// <summary>
        /// A floor trimmer with the screen's floor defaults (dead 350 Pa, supplementary 150 Pa,
        /// live load 5000 Pa) over a storage area: under the default floor combinations the live
        /// load is the storage area's imposed case (ILe), both in the member's load cases and in
        /// the checks' design load, where its psi0 of 1.0 makes 6.10a govern.
        /// </summary>
        [Fact]
        public void AFloorsLiveLoadReachesTheChecksAsItsLoadingAreasImposedCase()
        {
            var data = Trimmer();
            data.UniversalDataSystem = UniversalDataSystem.Floor;
            data.LoadingArea = LoadingArea.StorageArea;
            data.CombinationsAndLoadCases = Pelvilor.CalcController.Combinations.CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Floor);
            data.Load.DeadLoad = 350;
            data.Load.SupplementaryLoad = 150;
            data.Load.ImposedLoad = 750;
            data.Load.LiveLoad = 5000;
            CalculationUniversalModuleData calculation;
            using (var controller = new UniversalModuleController(CancellationToken.None, null, dir))
            {
                controller.SetServices(new UniversalModelStructuralModelBuilder(), new FemService(), new UniversalModelFemResultsService(), null);
                var (checkResults, cumData) = controller.CalculateUM(data);
                Assert.NotEmpty(((UniversalModuleResults)checkResults).LevelResults.Single().BeamChecks.Single().ProfileResult);
                calculation = cumData;
            }

            var member = UniversalModuleController.GetAllResultsForLoadcases(data, data.Geometry.Members[0], calculation.PointsOnMember);
            Assert.Contains(member.LoadCaseCombiResults, r => r.TypeOfLoadCase == TypeOfLoadCase.ILe);
            var input = UniversalModuleController.GetInputParams(data, data.Geometry.Members[0], UniversalModuleController.GetCriticalCombinations(data));
            Assert.Equal(1.35 * 500 + 1.5 * 1.0 * 5000, input.DesignLoadDownLoad, 2);
        }

        /// <summary>
        /// France's roof carries two imposed loads: the first under ILh, the second under ILe,
        /// and under the default French roof combinations both act in the member's load cases
        /// and in the checks' design load.
        /// </summary>
        [Fact]
        public void AFrenchRoofCarriesBothImposedLoads()
        {
            var data = Trimmer();
            data.CountryCode = CountryCode.FR;
            data.CombinationsAndLoadCases = Pelvilor.CalcController.Combinations.CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Roof);
            data.Load.DeadLoad = 300;
            data.Load.ImposedLoad = 750;
            data.Load.ImposedLoad2 = 1000;
            var member = data.Geometry.Members[0];
            var points = new Dictionary<int, List<MemberImportantPoint>> { [member.Id] = MemberDataHelper.GetMemberImportantPoints(data, member) };

            var cases = UniversalModuleController.GetAllResultsForLoadcases(data, member, points).LoadCaseCombiResults.Select(r => r.TypeOfLoadCase);
            Assert.Contains(TypeOfLoadCase.ILh, cases);
            Assert.Contains(TypeOfLoadCase.ILe, cases);
            var input = UniversalModuleController.GetInputParams(data, member, UniversalModuleController.GetCriticalCombinations(data));
            Assert.Equal(0.8518518 * 1.35 * 300 + 1.5 * (750 + 1000), input.DesignLoadDownLoad, 2);
        }

        /// <summary>
        /// The trimmer's checks take the screen's ULS situations: a downward (UDP) combination fills
        /// the downward checks, an uplift (WUPL) one the uplift checks. The 4 m member under the
        /// default download of 1845 N/m (1 m wide) carries M = 1845 * 4² / 8 = 3690 N m, so its
        /// bending check C1 is M over the section's moment capacity (16.8 kN m): 0.22; under the
        /// uplift of 600 N/m, 1200 N m over it. The restrained member (the default) takes the
        /// composite stability check C4.
        /// </summary>
        [Fact]
        public void TheChecksTakeTheScreensDownwardAndUpliftSituations()
        {
            var data = Trimmer();
            var profile = ProfilesC.GetInstance(CountryCode.Cz)[Profile];
            profile.Values[(int)ProfileChar.MyCapEff] = 16800;
            profile.Values[(int)ProfileChar.Aeff_D] = 6e-4;
            foreach (var (column, value) in new[] { (ProfileChar.Rgy, 0.085), (ProfileChar.WyEffC, 4.8e-5), (ProfileChar.WyEffT, 5.2e-5), (ProfileChar.Ifz_Z, 1.5e-7),
                (ProfileChar.Rgfz_Z, 0.02), (ProfileChar.Wfz1_Z, 4e-6), (ProfileChar.IyEff_D, 5e-6), (ProfileChar.MzCapEff, 3000), (ProfileChar.Ifc, 1.5e-7) })
                profile.Values[(int)column] = value;
            var context = new PurlinChecks.CalcContext(data, data.CountryCode);
            var calculator = new PurlinChecks.ProfileCheckCalculator3(3.5e8, 2.1e11);
            SectionForces3D[] Forces(double q) => new[]
            {
                new SectionForces3D { SectionId = 0, Vz = q * 2 },
                new SectionForces3D { SectionId = 2, My = q * 16 / 8, Wz = q * 1e-5 }
            };
            ProfileResult Check(double q, LoadSituationType situation) => context.CheckCombinationLoads(data.Geometry.Members[0], calculator, Forces(q), 0, 0, 0,
                new CombinationCritical { CombinationType = CombinationType.ULS, LoadSituation = situation }, null, profile, 0, 4).Single();

            var down = Check(1845, LoadSituationType.UDP);
            Assert.Equal(3690 / 16800.0, down.C1D, 6);
            Assert.InRange(down.C4D, 0.01, 10);
            Assert.Equal(3690 / 16800.0, down.UlsCheck, 6);
            Assert.Equal(1200 / 16800.0, Check(-600, LoadSituationType.WUPL).C1U, 6);
        }

        /// <summary>
        /// A normal force beyond what the flange takes beside the bending moment (0.7 t1 |M| / max(Lh, Ld),
        /// 52 N for 3.69 kN m) keeps lateral-torsional buckling and the free flange in the member's
        /// stability check (C4), which a force within it leaves out.
        /// </summary>
        [Fact]
        public void ANormalForceBeyondTheFlangesShareKeepsLateralBucklingInTheStabilityCheck()
        {
            var data = Trimmer();
            var profile = ProfilesC.GetInstance(CountryCode.Cz)[Profile];
            foreach (var (column, value) in new[] { (ProfileChar.MyCapEff, 16800), (ProfileChar.Aeff_D, 6e-4), (ProfileChar.Rgy, 0.085), (ProfileChar.Rgz, 0.02), (ProfileChar.WyEffC, 4.8e-5),
                (ProfileChar.WyEffT, 5.2e-5), (ProfileChar.Ifz_Z, 1.5e-7), (ProfileChar.Rgfz_Z, 0.02), (ProfileChar.Wfz1_Z, 4e-6), (ProfileChar.IyEff_D, 5e-6), (ProfileChar.MzCapEff, 3000),
                (ProfileChar.Ifc, 1.5e-7), (ProfileChar.Lh, 0.1), (ProfileChar.Ld, 0.1), (ProfileChar.t1, 0.002) })
                profile.Values[(int)column] = value;
            var context = new PurlinChecks.CalcContext(data, data.CountryCode);
            var calculator = new PurlinChecks.ProfileCheckCalculator3(3.5e8, 2.1e11);
            var forces = new[] { new SectionForces3D { SectionId = 0, Vz = 3690 }, new SectionForces3D { SectionId = 2, My = 3690, Wz = 0.02 } };
            double C4(double normalForce)
            {
                data.Geometry.Members[0].NormalForce = normalForce;
                return context.CheckCombinationLoads(data.Geometry.Members[0], calculator, forces, 0, 0, 0,
                    new CombinationCritical { CombinationType = CombinationType.ULS, LoadSituation = LoadSituationType.UDP }, null, profile, 0, 4).Single().C4D;
            }

            Assert.True(C4(60) > 1.1 * C4(40));
        }

        /// <summary>
        /// Point loads entered in the member editor on the 4 m roof trimmer: 1 kN dead at 1 m, 2 kN
        /// snow and 0.4 kN uplift at 3 m. Each loads the member under its point load case as a
        /// simply supported span (R = P (L - a) / L), uplift upwards; a second member carries none
        /// of them but keeps the same cases.
        /// </summary>
        [Fact]
        public void PointLoadsFromTheMemberEditorLoadTheMemberTheyAreOn()
        {
            var data = Trimmer();
            var other = new MemberData { Id = 2, Name = "T2", X1 = P(0), Y1 = P(0.25), X2 = P(1), Y2 = P(0.25), LevelOfCalculation = 1, LoadWidthLeft = new List<ZoneData>(), LoadWidthRight = new List<ZoneData>() };
            data.Geometry.Members.Add(other);
            data.PointForces = new List<PointForce>();
            data.IsLoadForces = true;
            var editor = new Pelvilor.Common.Universal.MemberEditViewModel
            {
                StrutsDataAll = data.Geometry.Members.ToDictionary(m => m.Id, m => new System.Collections.ObjectModel.ObservableCollection<Pelvilor.Common.Universal.StrutsDataViewModel>()),
                LoadForcesAll = new Dictionary<int, System.Collections.ObjectModel.ObservableCollection<Pelvilor.Common.Universal.PointForceViewModel>>
                {
                    [1] = new() { new(1, null, data.CountryCode) { DistanceToPrevious = 1, ValuePDL = 1000 }, new(2, null, data.CountryCode) { DistanceToPrevious = 2, ValuePSN = 2000, ValuePWU = 400 } },
                    [2] = new(),
                }
            };
            // What the dialog's OnOpen sets before the user edits (it builds the dialog's pages too).
            typeof(Pelvilor.Common.Universal.MemberEditViewModel).GetProperty("Data").SetValue(editor, data);
            typeof(Pelvilor.Common.Universal.MemberEditViewModel).GetProperty("Members").SetValue(editor, new System.Collections.ObjectModel.ObservableCollection<Pelvilor.Common.Universal.MemberDataEditViewModel>(data.Geometry.Members.Select((m, i) => new Pelvilor.Common.Universal.MemberDataEditViewModel(i + 1, m))));
            editor.GetResult();
            var points = data.Geometry.Members.ToDictionary(m => m.Id, m => MemberDataHelper.GetMemberImportantPoints(data, m));

            var loaded = UniversalModuleController.GetAllResultsForLoadcases(data, data.Geometry.Members[0], points).LoadCaseCombiResults;
            var free = UniversalModuleController.GetAllResultsForLoadcases(data, other, points).LoadCaseCombiResults;

            Pelvilor.Common.Results.LoadCaseCombiResults Case(TypeOfLoadCase type) => loaded.Single(r => r.TypeOfLoadCase == type);
            Assert.Equal((750, 250), (Case(TypeOfLoadCase.PDL).Rz1, Case(TypeOfLoadCase.PDL).Rz2));
            Assert.Equal(750, Case(TypeOfLoadCase.PDL).Results.Max(r => Math.Abs(r.My)), 6);
            Assert.Equal((500, 1500), (Case(TypeOfLoadCase.PSN).Rz1, Case(TypeOfLoadCase.PSN).Rz2));
            Assert.Equal((-100, -300), (Case(TypeOfLoadCase.PWU).Rz1, Case(TypeOfLoadCase.PWU).Rz2));
            Assert.Equal(loaded.Select(r => r.TypeOfLoadCase), free.Select(r => r.TypeOfLoadCase));
            Assert.All(free, r => Assert.Equal(0, r.Rz1 + r.Rz2));
        }

        /// <summary>
        /// The user's struts reach the checks: two struts in the 4 m trimmer's one gap cut it into
        /// three braced lengths, over which its stability check (C4) is taken, so the check falls.
        /// The steel's strength and modulus (the M catalogue's, empty here) are set for the run.
        /// </summary>
        [Fact]
        public void TheUsersStrutsShortenTheLengthsTheStabilityCheckTakes()
        {
            var profile = ProfilesC.GetInstance(CountryCode.Cz)[Profile];
            foreach (var (column, value) in new[] { (ProfileChar.MyCapEff, 16800), (ProfileChar.Aeff_D, 6e-4), (ProfileChar.Rgy, 0.085), (ProfileChar.WyEffC, 4.8e-5), (ProfileChar.WyEffT, 5.2e-5),
                (ProfileChar.Ifz_Z, 1.5e-7), (ProfileChar.Rgfz_Z, 0.02), (ProfileChar.Wfz1_Z, 4e-6), (ProfileChar.IyEff_D, 5e-6), (ProfileChar.MzCapEff, 3000), (ProfileChar.Ifc, 1.5e-7) })
                profile.Values[(int)column] = value;
            var steel = ProfilesM.GetInstance(CountryCode.Cz);
            var (fy, e) = (steel.Fy, steel.E);
            steel.GetType().GetProperty("Fy").SetValue(steel, 3.5e8);
            steel.GetType().GetProperty("E").SetValue(steel, 2.1e11);
            double C4(int struts)
            {
                var data = Trimmer();
                data.CombinationsAndLoadCases = Pelvilor.CalcController.Combinations.CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Roof);
                data.Geometry.Members[0].Struts = new List<StrutsData> { new StrutsData { Index = 1, StrutsCount = struts } };
                data.IsLoadForces = true;
                data.PointForces = new List<PointForce> { new PointForce { MemberId = 1, DistanceToPrevious = 2, Value = 2000, TypeOfLoadCase01 = TypeOfUILoadCase.VL } };
                using var controller = new UniversalModuleController(CancellationToken.None, null, dir);
                controller.SetServices(new UniversalModelStructuralModelBuilder(), new FemService(), new UniversalModelFemResultsService(), null);
                return ((UniversalModuleResults)controller.CalculateUM(data).Item1).LevelResults.Single().BeamChecks.Single().ProfileResult.Single().C4D;
            }

            double unbraced, braced;
            try
            {
                unbraced = C4(0);
                braced = C4(2);
            }
            finally
            {
                steel.GetType().GetProperty("Fy").SetValue(steel, fy);
                steel.GetType().GetProperty("E").SetValue(steel, e);
            }
            // 2 kN dead at midspan: 1.35 x 2 kN x 4 m / 4 = 2.7 kN m (with the profile's weight) over the section's 16.8 kN m.
            Assert.InRange(unbraced, 2700 / 16800.0, 3000 / 16800.0);
            Assert.InRange(braced, 0.01, unbraced * 0.9);
        }

        /// <summary>
        /// The screen's joints for a second member framing into the trimmer's middle: J1 to J4,
        /// numbered apart from the members, with J3 (the second member's start) on member 1.
        /// </summary>
        [Fact]
        public void EachGeneratedJointTakesItsMembersChecksAndItsPrimaryMember()
        {
            var data = Trimmer();
            data.Geometry.Members[0].LevelOfCalculation = 2;
            data.Geometry.Members.Add(new MemberData
            {
                Id = 2, Name = "T2", X1 = P(0.5), Y1 = P(0.5), X2 = P(0.5), Y2 = P(1), LevelOfCalculation = 1,
                LoadWidthLeft = new List<ZoneData>(), LoadWidthRight = new List<ZoneData>()
            });
            data.GenerateConnections();
            LevelResults results;
            using (var controller = new UniversalModuleController(CancellationToken.None, null, dir))
            {
                controller.SetServices(new UniversalModelStructuralModelBuilder(), new FemService(), new UniversalModelFemResultsService(), null);
                results = ((UniversalModuleResults)controller.CalculateUM(data).Item1).LevelResults.Single();
            }

            Assert.Equal(new[] { 1, 2, 3, 4 }, results.SimpleConnectionResult.Select(r => r.Id));
            // J3 is a cleat onto member 1: the single-profile joint without a next member.
            Assert.Equal(MasterConnectionUMType.Variant01, results.SimpleConnectionResult[2].MasterConnectionCommonUI);
        }

        [Fact]
        public void GreatBritainGetsNoFireCheckParameters()
        {
            var data = Trimmer();
            data.CountryCode = CountryCode.GB;

            Assert.Null(UniversalModuleController.GetInputParamsFR(data, data.Geometry.Members[0], new List<CombinationCritical>()));
        }
    }
}
