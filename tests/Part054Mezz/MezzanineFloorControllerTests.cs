using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054Mezz
{
    [Collection("ProfileCatalogues")]
    public class MezzanineFloorControllerTests
    {
        private const string Light = "M150/1.5 floor";
        private const string Heavy = "M250/3.0 floor";

        public MezzanineFloorControllerTests()
        {
            var profiles = ProfilesM.GetInstance(CountryCode.Cz);
            profiles.SetMaterial(3.5e8, 4.2e8);
            profiles[Light] = Profile(Light, 0.15, 1.5e-3, 3.0e-6, 4.0e-5, 3.4);
            profiles[Heavy] = Profile(Heavy, 0.25, 3.0e-3, 1.6e-5, 1.3e-4, 9.0);
        }

        private static ProfileChars Profile(string name, double height, double t, double iy, double wy, double weight)
        {
            var values = new double[(int)ProfileChar.Count];
            values[(int)ProfileChar.Iy] = iy;
            values[(int)ProfileChar.Iz] = iy / 8;
            values[(int)ProfileChar.IyEff] = iy;
            values[(int)ProfileChar.IyEff_D] = iy;
            values[(int)ProfileChar.It] = 1e-9;
            values[(int)ProfileChar.Iw] = 1e-9;
            // The section checks read Wel_y as the moment resistance (W·fy).
            values[(int)ProfileChar.MyCapEff] = wy * 3.5e8;
            values[(int)ProfileChar.Wz] = wy / 5;
            values[(int)ProfileChar.WyEffC] = wy;
            values[(int)ProfileChar.WyEffT] = wy;
            values[(int)ProfileChar.St] = height;
            values[(int)ProfileChar.Hp] = 0.07;
            values[(int)ProfileChar.t] = t;
            values[(int)ProfileChar.A] = 5 * height * t;
            values[(int)ProfileChar.Aeff] = 4 * height * t;
            values[(int)ProfileChar.Aeff_D] = 4 * height * t;
            values[(int)ProfileChar.m] = weight;
            values[(int)ProfileChar.Rgy] = height / 2.5;
            values[(int)ProfileChar.Rgz] = 0.025;
            return new ProfileChars { Name = name, Type = ProfileType.M, Values = values };
        }

        private static MezzanineFloorsData Floor(MezzanineFloorModule module) => new MezzanineFloorsData
        {
            Version = 1, SelectedModule = module, CountryCode = CountryCode.Cz, DeadLoad = 500, SuplementaryLoad = 250, LiveLoad = 2500,
            LoadingArea = LoadingArea.LivingArea, ProfileBeamName = Light, BeamDeflectionLimit = 250, BeamDeflectionLimit2 = 300,
            FloorBeamLength = 4.0, FloorBeamCentres = 0.6, BeamStabRest = StabilityRestriction.Restrained,
            LoadForces = new List<Pelvilor.DataModel.Purlins.LoadForce>(), DistributedForces = new List<DistributedForce>(),
            CombinationsAndLoadCases = Combinations(),
        };

        // The floor's load cases (self weight, dead, supplementary, imposed on a living area) with
        // one ULS combination (their gammas) and one deflection combination (all at 1).
        private static CombinationsAndLoadCases Combinations()
        {
            var cases = new[] { TypeOfLoadCase.SW, TypeOfLoadCase.DLr, TypeOfLoadCase.AL, TypeOfLoadCase.ILab };
            var data = new CombinationsAndLoadCases { CombinationStructure = CombinationStructure.Floor };
            foreach (var type in cases)
                data.LoadCases.Add(new LoadCase(type.ToString(), type, CombinationStructure.Floor, type == TypeOfLoadCase.ILab ? 1.5f : 1.35f, 1, 0.7f, 0.5f, 0.3f));
            data.CombinationsULS.Combinations.Add(new Combination { Id = 1, CombinationType = CombinationType.ULS, LoadCases = cases.Select(c => new LoadCaseInCombination(c, Multiply.Gamma)).ToList() });
            data.CombinationsSLS.Combinations.Add(new Combination { Id = 2, CombinationType = CombinationType.SLS, LoadCases = cases.Select(c => new LoadCaseInCombination(c, Multiply.zero)).ToList() });
            return data;
        }

        [Fact]
        public void FloorBeamIsCheckedForEveryProfile()
        {
            using (var controller = new Controller(CancellationToken.None, null, System.IO.Path.GetTempPath()))
            {
                var results = (FloorBeamResults)controller.Calculate(Floor(MezzanineFloorModule.FLOOR_BEAM));

                var light = results.ProfileResults.Single(r => r.Profile == Light).ProfileResult;
                var heavy = results.ProfileResults.Single(r => r.Profile == Heavy).ProfileResult;
                // ULS line load: gamma-factored area loads over the 0.6 m centres plus the factored
                // self weight; the continuous beam's span moment is 10/88 qL².
                double q = (1.35 * (500 + 250) + 1.5 * 2500) * 0.6 + 1.35 * 34;
                Assert.Equal(10.0 / 88 * q * 16 / (4.0e-5 * 3.5e8), light.C1D, 6);
                Assert.True(light.C1D > heavy.C1D);
                Assert.True(heavy.Status);
                // SLS deflection of the simple span is at least the bending part 5qL^4/384EI.
                double qk = (500 + 250 + 2500) * 0.6 + 34;
                Assert.InRange(light.DeflectionD, 5 * qk * 256 / (384 * 2.1e11 * 3.0e-6), 0.016);
                Assert.Equal(4.0 / 250, light.LimitDeflectionD, 9);
                Assert.Equal(4.0 * 3.4, light.TotalWeight, 9);
            }
        }

        /// <summary>
        /// The screen's default building-structure combinations reach the floor beam under the
        /// data model's load cases: 6.10b with the living area's imposed load (ILab) leading,
        /// 0.85 * 1.35 * (500 + 250) + 1.5 * 2500, and 3250 characteristic.
        /// </summary>
        [Fact]
        public void TheScreensDefaultCombinationsGiveTheFloorBeamItsDesignLoads()
        {
            var data = Floor(MezzanineFloorModule.FLOOR_BEAM);
            data.CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Floor);
            using (var controller = new Controller(CancellationToken.None, null, System.IO.Path.GetTempPath()))
            {
                var loading = Assert.Single(((FloorBeamResults)controller.Calculate(data)).LoadingResults);

                Assert.Equal(0.8518518 * 1.35 * 750 + 3750, loading.UlsDownload, 2);
                Assert.Equal(3250, loading.Sls, 6);
            }
        }

        [Fact]
        public void FloorStructureBeamsAndGirderAreChecked()
        {
            var data = Floor(MezzanineFloorModule.FLOOR_STRUCTURE);
            data.FloorStructureType = FloorStructureTypeEnum.OneSide;
            data.FloorBeamLengthA = 4.0;
            data.BeamAStabRest = StabilityRestriction.Restrained;
            data.BeamADeflectionLimit = 250;
            data.GirderLength = 6.0;
            data.GirderDeflectionLimit = 250;
            data.GirderDeflectionLimit2 = 300;
            data.GirderStabRest = StabilityRestriction.Restrained;
            data.GirderType = GirderTypeEnum.Single;
            data.BeamsGroupsA = new List<BeamsGroup> { new BeamsGroup { ProfileName = Heavy, LoadWidth = 1.5 } };
            data.BeamsA = Enumerable.Range(0, 3).Select(i => new Beam { DistanceToPrevious = 1.5, BeamGroupId = 0 }).ToList();
            using (var controller = new Controller(CancellationToken.None, null, System.IO.Path.GetTempPath()))
            {
                var structure = (FloorStructureResults)controller.Calculate(data);
                var girders = controller.CalculateGirders(data, structure);

                var beams = Assert.Single(structure.BeamsA);
                Assert.Equal(Heavy, beams.ProfileResults[beams.SelectedResultIndex].Profile);
                // Each beam puts half of its area loads (and half its self weight) on the girder.
                var reactions = structure.BeamsReactions.Where(r => r.SDistance == 3.0).ToDictionary(r => r.TypeOfLoadCase, r => r.Value);
                Assert.Equal(500 * 1.5 * 4.0 / 2, reactions[TypeOfLoadCase.DLr], 9);
                Assert.Equal(2500 * 1.5 * 4.0 / 2, reactions[TypeOfLoadCase.ILab], 9);
                // Girder: three equal beam loads at its quarter points and its own weight; the
                // midspan moment is 3P + wL²/8, over the moment resistance W·fy.
                var girder = Assert.Single(girders.ProfileResults).Extreme;
                double p = 1.35 * (1500 + 750 + 180) + 1.5 * 7500;
                Assert.Equal(Heavy, girder.Profile);
                Assert.Equal((3 * p + 1.35 * 90 * 36 / 8) / (1.3e-4 * 3.5e8), girder.C1D, 6);
            }
        }

        [Fact]
        public void ModelOfAnotherTypeIsRefused()
        {
            using (var controller = new Controller(CancellationToken.None, null, System.IO.Path.GetTempPath()))
            {
                Assert.Throws<System.ArgumentNullException>(() => controller.Calculate(new Pelvilor.DataModel.Purlins.SameSpanData()));
            }
        }

        [Fact]
        public void FireClassAddsTheFireCheckOfEachProfile()
        {
            var data = Floor(MezzanineFloorModule.FLOOR_BEAM);
            data.FireResistanceData = new FireResistanceData { FireResistanceType = FireResistanceType.R30, FireResistanceMethod = FireResistanceMethod.ResistanceDomain };
            using (var controller = new Controller(CancellationToken.None, null, System.IO.Path.GetTempPath()))
            {
                var results = (FloorBeamResults)controller.Calculate(data);
                var light = results.ProfileResults.Single(r => r.Profile == Light);
                var fire = light.ProfileResult.FireResistance;
                // The thin unprotected section nearly follows the ISO 834 gas temperature at 30 min.
                Assert.InRange(fire.θ_m, 800, 20 + 345 * System.Math.Log10(8 * 30 + 1));
                // In the resistance domain the bending resistance falls by ky,θ (EN 1993-1-2 Table 3.1, 800-900 °C).
                double ky = 0.11 - 0.05 * (fire.θ_m - 800) / 100;
                Assert.Equal(light.ProfileResult.C1D / ky, fire.ProfileResult.C1D, 6);
                Assert.NotNull(light.FemFireResistance);
                Assert.NotNull(Assert.Single(results.LoadingResults).FireResistance);

                // The critical-temperature method keeps the room-temperature ratios of the fire loads.
                data.FireResistanceData.FireResistanceMethod = FireResistanceMethod.CriticalTemperature;
                var critical = ((FloorBeamResults)controller.Calculate(data)).ProfileResults.Single(r => r.Profile == Light);
                Assert.Equal(light.ProfileResult.C1D, critical.ProfileResult.FireResistance.ProfileResult.C1D, 6);
            }
        }

        [Fact]
        public void FloorBeamJointBoltsAreCheckedForTheBeamEndShear()
        {
            var data = Floor(MezzanineFloorModule.FLOOR_BEAM);
            // The screen's default girder, from the program's I table (its sizes only).
            data.ProfileGirderBeamName = "IPE300";
            data.ConnectionType = ConnectionType.Fin;
            data.BeamConnPlateThickness = 0.008;
            data.Gap = 0.01;
            data.BeamFinPlateWeldSize = 0.004;
            using (var controller = new Controller(CancellationToken.None, null, System.IO.Path.GetTempPath()))
            {
                var results = (FloorBeamResults)controller.Calculate(data);
                // The joint is checked for the profile chosen in the results view.
                results.SelectedResultIndex = results.ProfileResults.ToList().FindIndex(r => r.Profile == Light);
                var joint = Assert.Single(controller.CalculateConnection(data, results));

                var end = results.ProfileResults[results.SelectedResultIndex].Fem.Forces[0];
                var bolt = Assert.Single(joint.Results.Bolts.Values);
                // Two M20 bolts 50 mm apart in the 150 mm web share the beam end's shear; its moment,
                // with the shear's 10 mm lever arm to the girder, gives each M / 0.05 across. Bearing
                // on the 1.5 mm web (fu 420 MPa, 2.5 fu d t / 1.25 = 25.2 kN) governs over the bolt's
                // shear (0.6 fub As / 1.25 = 94.08 kN).
                double force = System.Math.Sqrt(System.Math.Pow(end.V / 2, 2) + System.Math.Pow((end.M + end.V * 0.01) / 0.05, 2));
                Assert.Equal(force, bolt.BoltShearForces[0], 6);
                Assert.Equal(force / 25200, bolt.MaxUnityCheck, 9);
                Assert.Equal(force / 94080, bolt.UnityCheckShearMax, 9);
                Assert.Equal(bolt.MaxUnityCheck <= 1, joint.Results.Summary[1].CheckStatus);
                var load = Assert.Single(joint.Load);
                Assert.Equal(("Base", "beam"), (load.Name, load.MemberName));
                Assert.Equal(-end.V, load.Vz, 9);
            }
        }

        // A 6 m girder on the screen's default SHS 100/100/5.0 columns (from the program's SHS
        // table, which holds only their size and wall) carrying three floor beams 1.5 m apart on side A.
        private static MezzanineFloorsData Structure()
        {
            var data = Floor(MezzanineFloorModule.FLOOR_STRUCTURE);
            data.FloorStructureType = FloorStructureTypeEnum.OneSide;
            data.FloorBeamLengthA = 4.0;
            data.BeamADeflectionLimit = 250;
            data.GirderLength = 6.0;
            data.GirderDeflectionLimit = 250;
            data.GirderDeflectionLimit2 = 300;
            data.GirderType = GirderTypeEnum.Single;
            data.BeamsGroupsA = new List<BeamsGroup> { new BeamsGroup { ProfileName = Heavy, LoadWidth = 1.5, PlateThickness = 0.006 } };
            data.BeamsA = Enumerable.Range(0, 3).Select(i => new Beam { DistanceToPrevious = 1.5, BeamGroupId = 0 }).ToList();
            data.BeamsB = new List<Beam>();
            data.ProfilePillowName = "SHS100/100/5.0";
            data.CrossSectionTypeOfColumn = CrossSectionTypeOfColumn.SHS;
            (data.GirderConnPlateThickness, data.BetweenPillarAndGirder, data.StructureFinPlateWeldSize) = (0.01, 0.01, 0.005);
            (data.NumOfGirderConnNuts, data.NumOfConnBoltsColumns, data.DistToFirstGirderConnPlateNut, data.DimBetweenGirderConnNuts) = (2, 1, 0.04, 0.06);
            return data;
        }

        [Fact]
        public void FloorStructureJointsAreTheGirderToColumnJointAndOnePerBeam()
        {
            var data = Structure();
            using (var controller = new Controller(CancellationToken.None, null, System.IO.Path.GetTempPath()))
            {
                var structure = (FloorStructureResults)controller.Calculate(data);
                structure.Girders = controller.CalculateGirders(data, structure);
                structure.Girders.SelectedResultIndex = 0;

                var joints = controller.CalculateConnection(data, structure);

                Assert.Equal(new[] { JointType.GirderToColumn, JointType.FloorBeamToGirder, JointType.FloorBeamToGirder, JointType.FloorBeamToGirder }, joints.Select(j => j.ConnType));
                Assert.Equal(new[] { 0, 1, 2, 3 }, joints.Select(j => j.ConnectionIndex));
                Assert.Equal(new[] { 1, 2 }, joints.Skip(2).Select(j => j.BeamAIndex));
                // The girder's end shear on two bolts 150 mm apart in its 250 mm web, the lever arm
                // being the 10 mm gap to the column; bearing on the 3 mm web governs
                // (2.5 fu d t / 1.25 = 50.4 kN).
                var forces = structure.Girders.ProfileResults[0].Fem.Forces;
                double Bolt(SectionForces end) => System.Math.Sqrt(System.Math.Pow(end.V / 2, 2) + System.Math.Pow((end.M + end.V * 0.01) / 0.15, 2));
                double force = System.Math.Max(Bolt(forces[0]), Bolt(forces[forces.Count - 1]));
                Assert.Equal(force / 50400, Assert.Single(joints[0].Results.Bolts.Values).MaxUnityCheck, 9);
                Assert.Equal(2, joints[0].Load.Count);
                // Each floor beam goes on the girder with its end shear, q L / 2 of its ULS line
                // load (the area loads over its 1.5 m width and its own weight), not its midspan.
                double q = (1.35 * (500 + 250) + 1.5 * 2500) * 1.5 + 1.35 * 90;
                Assert.All(joints.Skip(1), j => Assert.Equal(-q * 4.0 / 2, j.Load.Single(l => l.MemberName == "beam").Vz, 2));
            }
        }

        [Fact]
        public void CancelledFloorStructureJointsReturnNothing()
        {
            var data = Floor(MezzanineFloorModule.FLOOR_STRUCTURE);
            data.GirderLength = 6.0;
            data.BeamsGroupsA = new List<BeamsGroup> { new BeamsGroup { ProfileName = Heavy } };
            data.BeamsA = new List<Beam> { new Beam { DistanceToPrevious = 3, BeamGroupId = 0 } };
            data.BeamsB = new List<Beam>();
            using (var source = new CancellationTokenSource())
            using (var controller = new Controller(source.Token, null, System.IO.Path.GetTempPath()))
            {
                source.Cancel();
                Assert.Throws<System.OperationCanceledException>(() => controller.CalculateConnection(data, new FloorStructureResults()));
            }
        }

        [Fact]
        public void FloorBeamWithPointForcesIsCheckedAtBothEnds()
        {
            var data = Floor(MezzanineFloorModule.FLOOR_BEAM);
            (data.ProfileGirderBeamName, data.ConnectionType, data.BeamConnPlateThickness, data.Gap) = (Heavy, ConnectionType.Fin, 0.008, 0.01);
            data.LoadForcesEnabled = true;
            data.LoadForces.Add(new Pelvilor.DataModel.Purlins.LoadForce { DistanceToPrevious = 1, Value = 2000, TypeOfLoadCase01 = TypeOfUILoadCase.PDL });
            using (var controller = new Controller(CancellationToken.None, null, System.IO.Path.GetTempPath()))
            {
                var results = (FloorBeamResults)controller.Calculate(data);
                results.SelectedResultIndex = results.ProfileResults.ToList().FindIndex(r => r.Profile == Heavy);
                var forces = results.ProfileResults[results.SelectedResultIndex].Fem.Forces;

                var joint = Assert.Single(controller.CalculateConnection(data, results));
                // The left end goes in negated, the right end as it stands.
                Assert.Equal(new[] { ("Base", -forces[0].V), ("Check", forces[forces.Count - 1].V) }, joint.Load.Select(l => (l.Name, l.Vz)));
            }
        }

        [Fact]
        public void TheCutByBeamJointsBoltGridTakesTheStiffenerAndTheBeamsPart()
        {
            var input = new PurlinChecks.FinPlateConnectionBuilder().CreateConnectionInput(CountryCode.Cz, Heavy, null, "SHS100/100/5.0", 2.1e11, 3.5e8, 4.2e8,
                6.0, 4.0, 0.01, 0.01, 2, 1, 0.04, 0.06, 0.005, false, 1.0, CrossSectionTypeOfColumn.TopFlange_CutByBeam);
            var operations = input.ConnectionData.Operations.Select(o => o.Value).ToList();
            var stiffener = operations.OfType<SyneLin.Connections.Data.GeneralPlateData>().Single();
            var grid = operations.OfType<SyneLin.Connections.Data.ConnectorGridData>().Single();

            // Without a fin plate the bolts join the stiffener (part 1 of its operation, 65536 + id)
            // and the beam's part that the stiffener stands on.
            Assert.Equal(new[] { $"{65536 + stiffener.OperationId}", stiffener.LocPlatePath }, grid.ConnectedPlatesPath.Split(','));
        }

        [Fact]
        public void BeamsMeetingOnTheGirderTwistItByTheirEndMoments()
        {
            var data = Structure();
            data.FloorStructureType = FloorStructureTypeEnum.BothSides;
            (data.FloorBeamLengthB, data.BeamBDeflectionLimit, data.BeamDistToGirderA, data.BeamDistToGirderB) = (3.0, 250, 0.01, 0.02);
            data.BeamsGroupsB = new List<BeamsGroup> { new BeamsGroup { ProfileName = Heavy, LoadWidth = 1.5, PlateThickness = 0.006 } };
            data.BeamsB = data.BeamsA.ToList();
            using (var controller = new Controller(CancellationToken.None, null, System.IO.Path.GetTempPath()))
            {
                var structure = (FloorStructureResults)controller.Calculate(data);
                structure.Girders = controller.CalculateGirders(data, structure);
                structure.Girders.SelectedResultIndex = 0;

                var joints = controller.CalculateConnection(data, structure);

                // One joint per pair of beams; the girder takes the difference of the beams' end
                // moments V L / 2, beam B also its shear on its plate's lever arm (half the girder's
                // 70 mm width, its 20 mm gap and the 40 mm edge distance).
                Assert.Equal(4, joints.Count);
                double V(IList<FloorBeamResults> side) => side[0].ProfileResults[side[0].SelectedResultIndex].Fem.Forces.Max(f => f.V);
                double vA = V(structure.BeamsA), vB = V(structure.BeamsB);
                var loads = joints[1].Load;
                Assert.Equal(vA * 4 / 2 - vB * 3 / 2, loads[0].Mx, 6);
                Assert.Equal("beam B", loads[3].MemberName);
                Assert.Equal(vB * (0.035 + 0.02 + 0.04), loads[3].Mx, 9);
            }
        }
    }
}
